/*
 * Places one achievement display object at one of two depths according to achievement flags held
 * by GameManager.Instance. Each object carrying this component reads its own tag once in Start,
 * finds the flag that tag belongs to, and changes only its z coordinate, keeping x and y. For each
 * of the nine achievement flags, the object tagged Lt with that flag's number goes to the hide
 * depth when the flag is set and to the show depth when it is clear, while the matching Ult tag
 * and Achievement tag do the opposite. SetAchievements is public, so calling it again after a flag
 * changes re-applies the layout.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Depth used for a shown element; it differs from HidePosZ only in sign, so the two states sit
	/// 0.02 units apart along z.
	/// </summary>
	private float ShowPosZ = -0.01f;
	/// <summary>
	/// Depth used for a hidden element, the mirror of ShowPosZ.
	/// </summary>
	private float HidePosZ = 0.01f;
	
	/// <summary>
	/// Start runs once per object, so the layout reflects the flags as they are at that moment
	/// unless SetAchievements is called again later.
	/// </summary>
	void Start () 
	{
		SetAchievements();
	}
	
	/// <summary>
	/// Nothing happens per frame; positions only change through SetAchievements.
	/// </summary>
	void Update () 
	{
	}
	
	/// <summary>
	/// Runs ten independent flag checks in sequence. A GameObject has exactly one tag and each tag
	/// string appears in only one check, so at most one assignment takes effect per call, and an
	/// object whose tag matches none of them is left where it is. Example: with
	/// achievementHammersOn false, an object tagged Ult1 gets z = 0.01 and one tagged Lt1 gets z =
	/// -0.01, while an object tagged Lt2 ignores this check entirely.
	/// </summary>
	public void SetAchievements()
	{
		// Hammers flag, number 1: when set, Lt1 moves to the hide depth while Ult1 and
		// AchievementDoors move to the show depth.
		if(GameManager.Instance.achievementHammersOn)
		{
			// Each assignment builds a new Vector3 from the current x and y because
			// Transform.position is a struct value, so its z cannot be written on its own.
			if(this.gameObject.tag == "Lt1")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult1")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementDoors")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementHammersOn)
		{
			if(this.gameObject.tag == "Lt1")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult1")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementDoors")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		
		// Game flag, number 2: set hides Lt2 and shows Ult2 and AchievementGame; clear does the
		// reverse.
		if(GameManager.Instance.achievementGameOn)
		{
			if(this.gameObject.tag == "Lt2")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult2")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementGame")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementGameOn)
		{
			if(this.gameObject.tag == "Lt2")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult2")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementGame")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		
		// Objects flag, number 3: set hides Lt3 and shows Ult3 and AchievementObjects; clear does
		// the reverse.
		if(GameManager.Instance.achievementObjectsOn)
		{
			if(this.gameObject.tag == "Lt3")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult3")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementObjects")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementObjectsOn)
		{
			if(this.gameObject.tag == "Lt3")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult3")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementObjects")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		
		// Time flag, number 4: set hides Lt4 and shows Ult4 and AchievementTime; clear does the
		// reverse.
		if(GameManager.Instance.achievementTimeOn)
		{
			if(this.gameObject.tag == "Lt4")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult4")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementTime")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementTimeOn)
		{
			if(this.gameObject.tag == "Lt4")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult4")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementTime")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		
		// Life flag, number 5, paired with the tag AchievementLives: set hides Lt5 and shows Ult5
		// and AchievementLives.
		if(GameManager.Instance.achievementLifeOn)
		{
			if(this.gameObject.tag == "Lt5")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult5")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementLives")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementLifeOn)
		{
			if(this.gameObject.tag == "Lt5")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult5")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementLives")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		
		// Trap flag, number 6: set hides Lt6 and shows Ult6 and AchievementTrap; clear does the
		// reverse.
		if(GameManager.Instance.achievementTrapOn)
		{
			if(this.gameObject.tag == "Lt6")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult6")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementTrap")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementTrapOn)
		{
			if(this.gameObject.tag == "Lt6")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult6")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementTrap")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		// Flower flag, number 7: set hides Lt7 and shows Ult7 and AchievementFlower; clear does
		// the reverse.
		if(GameManager.Instance.achievementFlowerOn)
		{
			if(this.gameObject.tag == "Lt7")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult7")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementFlower")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementFlowerOn)
		{
			if(this.gameObject.tag == "Lt7")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult7")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementFlower")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		// Air flag, number 8: set hides Lt8 and shows Ult8 and AchievementAir; clear does the
		// reverse.
		if(GameManager.Instance.achievementAirOn)
		{
			if(this.gameObject.tag == "Lt8")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult8")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementAir")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementAirOn)
		{
			if(this.gameObject.tag == "Lt8")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult8")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementAir")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		// Stone flag, number 9: set hides Lt9 and shows Ult9 and AchievementStone; clear does the
		// reverse.
		if(GameManager.Instance.achievementStoneOn)
		{
			if(this.gameObject.tag == "Lt9")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult9")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "AchievementStone")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.achievementStoneOn)
		{
			if(this.gameObject.tag == "Lt9")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult9")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "AchievementStone")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
		// The tenth pair follows allThreeItemAchFound instead of an achievement flag and has no
		// third Achievement tag, so only objects tagged Lt10 or Ult10 respond here.
		if(GameManager.Instance.allThreeItemAchFound)
		{
			if(this.gameObject.tag == "Lt10")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
			else if(this.gameObject.tag == "Ult10")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
		}
		else if(!GameManager.Instance.allThreeItemAchFound)
		{
			if(this.gameObject.tag == "Lt10")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, ShowPosZ);
			}
			else if(this.gameObject.tag == "Ult10")
			{
				this.transform.position = new Vector3(transform.position.x, transform.position.y, HidePosZ);
			}
		}
	}
}
