/*
 * Keeps a top-ten table of name and score pairs in memory and in a UTF-8 text file under the
 * persistent data path. The table loads lazily on first access to HighScores, from the saved file
 * if it exists or otherwise from a default file in streaming assets. Saving appends an entry,
 * sorts by descending score and rewrites the whole file as one name=score line per entry, and
 * GetScoreList formats the table as two parallel text columns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

public static class LocalHighScores {
	
	private const string DEFAULT_PATH = "DefaultScores.bin";
	private const string SCORE_PATH = "HighScores.bin";
	/// <summary>
	/// Caps both the rows read from a file and the rows listed by GetScoreList.
	/// </summary>
	private const byte MAX_SCORES = 10;
	
	private static List<HighScore> _scores;
	public static List<HighScore> HighScores { 
		get { 
			if(_scores == null)
			{	
				LoadHighScores();
			}
			return _scores;
		}
	}
	
	/// <summary>
	/// Entries with a score of 0 or less, including rows that failed to parse, are skipped but
	/// still use one of the ten positions. Ranks 1 to 9 get a leading space so they line up with
	/// 10, and scores use German grouping, so 12345 prints as 12.345.
	/// </summary>
	public static void GetScoreList(out string names, out string scores)
	{	
		StringBuilder newNames = new StringBuilder();
		StringBuilder newScores = new StringBuilder();
		
		for (int i = 0; i < MAX_SCORES; i++)
		{
			if(i < HighScores.Count && HighScores[i].score > 0)
			{
				if(i < 9)
				{
					newNames.AppendLine( " " + (i + 1) + ". " + HighScores[i].name);
				}
				else
				{
					newNames.AppendLine( (i + 1) + ". " + HighScores[i].name);
				}
				
				newScores.AppendLine( HighScores[i].score.ToString("#,##0", new CultureInfo("de-DE")));
			}
		}
		
		names = newNames.ToString();
		scores = newScores.ToString();
	}
	
	private static void LoadHighScores()
	{	
		_scores = new List<HighScore>();
		
		string highScorePath = Path.Combine (Application.persistentDataPath, SCORE_PATH);
		
		Debug.Log(highScorePath);
		
		if(!File.Exists ( highScorePath ))
		{
			string scorePath = Path.Combine (Application.streamingAssetsPath, DEFAULT_PATH);
			LoadScores ( scorePath);
			
			Debug.Log("scorePath " + Application.streamingAssetsPath);
		}
		else
		{
			LoadScores( highScorePath);
		}
	}
	
	/// <summary>
	/// Returns the index the score would take in the descending list, with ties placed at the
	/// existing entry: for 500, 300, 100 a score of 300 returns 1. It returns -1 for a score of 0
	/// or less or one below every entry.
	/// </summary>
	public static int CheckHighScore(int score)
	{
		if(score <= 0)
		{
			return -1;
		}
		
		for (int i = 0; i < HighScores.Count; i++)
		{
			if(HighScores[i].score <= score)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// The list is not trimmed here, so the file can hold more than ten rows; the next load reads
	/// only the first ten, which after sorting are the highest.
	/// </summary>
	public static void SaveHighScore(string name, int score)
	{
		HighScores.Add( new HighScore(name, score));
		
		HighScores.Sort ( SortHighScore );
		
		StringBuilder newSave = new StringBuilder();
		
		for (int i = 0; i < HighScores.Count; i++)
		{
			newSave.Append ( HighScores[i].ToDataString() );
		}

		byte[] bytes = GetBytesForString ( newSave.ToString() );
		
		string highScorePath = Path.Combine (Application.persistentDataPath, SCORE_PATH);
		File.WriteAllBytes( highScorePath , bytes);
	}
	
	private static void LoadScores ( string filePath)
	{
		byte[] bytesToRead = File.ReadAllBytes( filePath );
		
		string dataString = ReadBytesToString(bytesToRead);
		
		// Each row ends with a newline, so Split leaves an empty last row that the empty check
		// skips, though it still counts toward length.
		string[] rows = dataString.Split( '\n' );
		int length = Math.Min(MAX_SCORES, rows.Length);
		
		for (int i = 0; i < length; i++)
		{	
			if(!string.IsNullOrEmpty(rows[i]))
			{
				// The last '=' separates the fields, so a name may itself contain '='.
				int separator = rows[i].LastIndexOf( '=' );
				string[] elements = { rows[i].Remove( separator ), rows[i].Substring( separator + 1 ) };
				int score;
				if(int.TryParse ( elements[1], out score))
				{
					_scores.Add( new HighScore( elements[0] , score));
				}
				else
				{
					// A row whose score does not parse keeps its slot as an empty entry with score
					// -1, which GetScoreList hides.
					_scores.Add( new HighScore( string.Empty , -1));
				}
			}
		}
		
	}
	
	private static byte[] GetBytesForString(string incString) {
		UTF8Encoding res = new UTF8Encoding();
		return res.GetBytes(incString);
	}
	 
	
	private static string ReadBytesToString(byte[] incData) {
		UTF8Encoding res = new UTF8Encoding();
		return res.GetString(incData,0, incData.Length);
	} 

	/// <summary>
	/// Orders higher scores first; equal scores compare as 0, and List.Sort is not stable, so ties
	/// may end in either order.
	/// </summary>
	private static int SortHighScore (HighScore x, HighScore y)
	{
		if(x == null || y == null)
		{
			return 0;
		}
		else if (x.score < y.score)
		{
			return 1;
		}
		else if (x.score > y.score)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
	
}

/// <summary>
/// One table entry; ToDataString writes it as name=score plus a newline, the row format LoadScores
/// splits on the last '='.
/// </summary>
public class HighScore
{
	public string name;
	public int score;
	
	public HighScore(string playerName, int highScore)
	{
		name = playerName;
		score = highScore;
	}
	
	public string ToDataString()
	{
		return string.Format("{0}={1}\n", name , score);
	}
}
