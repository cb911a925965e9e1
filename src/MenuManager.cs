/*
 * Finds every MenuControl at Start, records the one sitting at its openPosition as the current
 * page and hands each of them this object. ShowPage closes the current page and opens the matching
 * ones. currentShownMenu changes only through SetCurrentPage.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	private MenuControl[] menuScreens;
	private string currentShownMenu;
	
	// Use this for initialization
	void Start()
	{
		menuScreens = FindObjectsOfType(typeof(MenuControl)) as MenuControl[];

		foreach(MenuControl mc in menuScreens) {
			if( mc.gameObject.transform.position == mc.openPosition ) {
				SetCurrentPage(mc.uiSetName);
			}
			
			mc.Setup( gameObject );
		}
	}
	
	public void SetCurrentPage(string menuname)
	{
		currentShownMenu = menuname;	
	}
	
	public void ShowPage(string menuname)
	{
		foreach(MenuControl go in menuScreens)
		{
			if(go.uiSetName == menuname) {
			
				ClosePage(currentShownMenu);
				go.Open();
			}
		}
	}
	
	public void ClosePage(string menuname)
	{
		foreach(MenuControl go in menuScreens)
		{
			if(go.uiSetName == menuname) go.Close();
		}
	}
}
