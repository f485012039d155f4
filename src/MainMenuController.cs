/*
 * Switches the main menu between four screen objects found by name, hiding all of them and then
 * showing the one asked for. It opens on the menu when a save slot is selected and on the profile
 * screen otherwise.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	public enum MainMenuScreen 
	{ 
		MENU = 0, 
		PROFILE = 1, 
		SETTING = 2, 
		CROSSAPP = 3
	}
	
	private GameObject menu;
	private GameObject profile;
	private GameObject setting;
	private GameObject crossapp;
	
	public static MainMenuController instance;
	
	void Awake()
	{
		menu = GameObject.Find("Menu");
		profile = GameObject.Find("Profile");
		setting = GameObject.Find("Setting");
		// The CROSSAPP screen is the object named Parent.
		crossapp = GameObject.Find("Parent");
		instance = this;
	}
	
	void Start()
	{
		if(SaveLoadSystem.Instance.selectedSlot != string.Empty)
		{
			Show(MainMenuScreen.MENU);
		}
		else
		{
			Show(MainMenuScreen.PROFILE);
		}
	}
	
	public void Show(MainMenuScreen screen)
	{
		menu.SetActive(false);
		profile.SetActive(false);
		setting.SetActive(false);
		crossapp.SetActive(false);
		
		// A value outside the enum leaves every screen hidden.
		switch (screen)
		{
		case MainMenuScreen.MENU:
			menu.SetActive(true);
			break;
		case MainMenuScreen.PROFILE:
			profile.SetActive(true);
			break;
		case MainMenuScreen.SETTING:
			setting.SetActive(true);
			break;
		case MainMenuScreen.CROSSAPP:
			crossapp.SetActive(true);
			break;
		}
	}
}
