/*
 * Collects shared constants: two four-way direction enums, numbered scene categories starting at
 * 8, a fade direction, and string identifiers for a purchase, a leaderboard and saved settings.
 */
using UnityEngine;

public class Flags : MonoBehaviour
{
	public enum WP
	{
		Down,
		Left,
		Right,
		Up
	}
	
	public enum EnemyDirection
	{
		Down,
		Left,
		Right,
		Up
	}
	
	public enum Level
	{
		Ground = 8,
		BG = 9,
		Player = 10,
		Enemy = 11,
		MovingPlatform = 12,
		Wall = 13,
		Death = 14,
		Dying = 15,
		Spawn = 16,
		UI = 17,
		PatrolPoint = 18
	}
	
	
	public enum Fade
	{
		In,
		Out
	}
	
	/// <summary>
	/// Only this identifier is const; the other strings are static fields and can be reassigned at
	/// run time.
	/// </summary>
	public const string iap_allLevels = "pl2_all_levels";
	public static string gameCenter_highscoreTableId = "pl2_Highscore";
	
	public static string saveId_activeDressColor = "activeDressColor";
	public static string saveId_allLevelsUnlocked = "allLevelsUnlocked";
}
