/*
 * Posts a score to a Facebook share dialog through the FacebookManager class and returns to the
 * main menu when a successful share is reported. The component survives scene loads, subscribes to
 * the success event only while enabled, and is reached through a static lookup that finds an
 * existing instance or creates one on a new GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
 
 
public class FBManager : MonoBehaviour {
 	static FBManager instance;
	
    public void Awake () {
        DontDestroyOnLoad(gameObject);
    }
	
	void Start () {
    }
	
	/// <summary>
	/// Pairing the subscription with OnDisable keeps a disabled or destroyed component from
	/// receiving the event.
	/// </summary>
	public void OnEnable()
	{
		FacebookManager.shareDialogSucceededEvent += ShareDialogSucceededEvent;
	}
	
	public void OnDisable()
	{
		FacebookManager.shareDialogSucceededEvent -= ShareDialogSucceededEvent;
	}
	
	/// <summary>
	/// points is inserted as given into the post's description text.
	/// </summary>
	public void ShowShareDialogue(string points)
	{
		Debug.Log("Try to post " + points + " on facebook.");
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("link","https://store.example/app/princess-game");
		data.Add("name","Check out Princess Lullaby");
		data.Add("picture","https://images.example/pics/princess-game-icon.png");
		data.Add("caption","Princess Lullaby");
		data.Add("description","I achieved " + points + " magic coins in Princess Lullaby. Can you beat that?");
		FacebookManager.showShareDialog(data);
	}
	
    public void ShareDialogSucceededEvent(Dictionary<string, object> callbackObj)
    {
		GameManager.Instance.LoadMainMenu();
	}
	
    public static FBManager Instance() 
	{
        // The cached reference is tested with Unity's object truth test, so a destroyed instance
        // also counts as missing and is looked up again or recreated.
        if (!instance) 
		{	
            instance = FindObjectOfType(typeof(FBManager)) as FBManager;
		}
			
        if (!instance) 
		{	
	        GameObject container = new GameObject("FBManager");
	        instance = container.AddComponent<FBManager>();
		}
		
        return instance;
    }
}
