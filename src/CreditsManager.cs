/*
 * Plays a timed credits sequence driven by a per-object counter that InvokeRepeating raises by one
 * each second. Two kinds of objects share the script, chosen by tag: the Credits object starts and
 * stops the credits music, fades to black and finally hands over to the menu music and the
 * high-score screen, while the DisplayText object shows and clears each block of text. Update
 * compares the counter with fixed whole-number marks on every frame, and the playNow flag, flipped
 * at each mark, makes each action run once even though the counter rests on a mark for about a
 * second.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	public TextMesh displayText;
	
	/// <summary>
	/// Starts at -8 and gains 1 after 0.1 s and then every second, so TimeStart (-6) is reached
	/// after about 1.1 s and Time0 (1) after about 8.1 s; adding 1 to whole-number floats stays
	/// exact, so the == tests in Update match.
	/// </summary>
	private float creditsTime = -8;
	private float TimeStart = -6;
	private float Time0 = 1;
	private float Time1 = 9;
	private float Time2 = 14;
	private float Time3 = 17;
	private float Time4 = 21;
	private float Time5 = 24;
	private float Time6 = 26;
	private float Time7 = 29;
	private float Time8 = 31;
	private float Time9 = 34;
	private float Time10 = 36;
	private float Time11 = 39;
	private float Time12 = 46;
	private float Time13 = 51;
	private float Time14 = 56;
	
	/// <summary>
	/// Each mark expects one value of playNow and flips it, so the marks for one tag must alternate
	/// false-to-true and true-to-false in time order; a mark that finds the other value does
	/// nothing.
	/// </summary>
	private bool playNow;
	
	void Awake () 
	{
		
	}

	void Start () 
	{
		// Only the DisplayText object activates the text mesh.
		if(this.gameObject.tag == "DisplayText")
		{
			displayText.gameObject.SetActiveRecursively(true);
		}
		
		InvokeRepeating ("UpdateTimeCredits", 0.1f, 1.0f);
	}
	
	void Update () 
	{
		if(creditsTime == TimeStart)
		{
			if(this.gameObject.tag == "Credits" && playNow == false)
			{
				playNow = true;
				MusicManager.Instance.PlayCreditsMusic();
			}
		}
		
		
		if(creditsTime == Time0)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				// The first block is placed and left-aligned here; Time2 moves and centres the
				// text, and the later blocks keep that layout.
				displayText.transform.position = new Vector3(-0.58f, -1.35f, 0);
				displayText.alignment = TextAlignment.Left;
				displayText.text = "...Princess Lullaby lived happily\nand of course adventurously\nuntil the end of her days.";
			}
		}
		
		if(creditsTime == Time1)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time2)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				displayText.transform.position = new Vector3(-0.37f, 0.96f, 0);
				displayText.alignment = TextAlignment.Center;
				displayText.text = "Produced\nby\nJonas Feldberg";
			}
		}
		
		if(creditsTime == Time3)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time4)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				displayText.text = "Designer\nJonas Feldberg";
			}
		}
		
		if(creditsTime == Time5)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time6)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				displayText.text = "Graphic Artist\nMira Tolsen";
			}
		}
		
		if(creditsTime == Time7)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time8)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				displayText.text = "Composers\nLena Korvath\nTom Reddick";
			}
		}
		
		if(creditsTime == Time9)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time10)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{	
				playNow = true;
				displayText.text = "Programmer\nJonas Feldberg";
			}
		}
		
		if(creditsTime == Time11)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		if(creditsTime == Time12)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == false)
			{
				playNow = true;
				displayText.text = "THE END";
			}
		}
		
		if(creditsTime == Time13)
		{
			if(this.gameObject.tag == "DisplayText" && playNow == true)
			{
				playNow = false;
				displayText.text = string.Empty;
			}
		}
		
		// The Credits object's last three marks fall at 54, 55 and 56: playNow, set true at
		// TimeStart, is cleared to stop the music, set again to fade, then cleared to finish.
		if(creditsTime == (Time14 - 2))
		{
			if(this.gameObject.tag == "Credits" && playNow == true)
			{
				playNow = false;
				MusicManager.Instance.StopCreditsMusic();
			}
		}
		
		
		if(creditsTime == (Time14 - 1))
		{
			if(this.gameObject.tag == "Credits" && playNow == false)
			{
				playNow = true;
				GameManager.Instance.FadeToBlack();
			}
		}
		
		if(creditsTime == Time14)
		{
			if(this.gameObject.tag == "Credits" && playNow == true)
			{
				playNow = false;
				// Cancelling stops this object's counter at 56, and with playNow now false the
				// block cannot run again.
				CancelInvoke ("UpdateTimeCredits");
				MusicManager.Instance.PlayMenuMusic();
				GameManager.Instance.HighScore();
			}
		}
	}
	
	/// <summary>
	/// Called by InvokeRepeating from Start; each object has its own counter.
	/// </summary>
	public void UpdateTimeCredits()
	{
		creditsTime += 1;
	}
	
}
