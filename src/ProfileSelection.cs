using UnityEngine;
using System.Linq;

public class ProfileSelection : MonoBehaviour
{
	public static ProfileSelection instance;
	
	private GameObject profilePicker;
	private GameObject newProfilePicker;
	
	private GameObject grid;
	private GameObject newProfileButton;
	
	void Awake()
	{
		profilePicker = transform.Find("Profile Picker").gameObject;
		newProfilePicker = transform.Find("New Profile Picker").gameObject;
		newProfileButton = profilePicker.transform.Find("New Profile Button").gameObject;
		grid = GameObject.Find("Grid");
		
		newProfilePicker.SetActive(false);
		
		instance = this;
	}
	
	void Start()
	{
		//Check availability in selected profile
		Config config = SaveLoadSystem.Instance.config;

		// Profiles that already have saved slots are moved out of the grid into the picker. Which
		// ones move depends on each object's name.
		// A moved child shifts the ones after it, so the loop walks a copy of the children.
		foreach (Transform profile in grid.transform.Cast<Transform>().ToArray())
		{
			if(config.slots.Contains(profile.gameObject.name))
			{
				profile.SetParent(profilePicker.transform, false);
			}
		}
		
		SetNewProfileButton();
	}
	
	public void AddToProfile(Transform profile)
	{
		SaveLoadSystem.Instance.NewSlot(profile.gameObject.name);
		
		profile.SetParent(profilePicker.transform, false);
		newProfilePicker.SetActive(false);
		
		SetNewProfileButton();
	}
	
	public void DeleteProfile()
	{
		SaveLoadSystem.Instance.DeleteCurrentSlot();
	}
	
	public void LoadSlot(string name)
	{
		SaveLoadSystem.Instance.LoadSlot(name);
		MainMenuController.instance.Show(MainMenuController.MainMenuScreen.MENU);
	}
	
	private void SetNewProfileButton()
	{
		// The picker holds at most 8 children, counting the new profile button; past that the
		// button is hidden, not kept last.
		if(profilePicker.transform.childCount <= 8)
		{
			newProfileButton.transform.SetAsLastSibling();
		}
		else
		{
			newProfileButton.SetActive(false);
		}
	}
}
