using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays the Unity host for the first scene, the main menu: builds the objects its scripts look up,
// runs frames and clicks a profile as a player would.
public static class Program
{
	static readonly string[] Screens = { "Menu", "Profile", "Setting", "Parent" };

	public static void Main()
	{
		// A folder of the example's own, emptied first, so each run starts as a new install.
		string data = Path.Combine(Path.GetTempPath(), "nono-example");
		if (Directory.Exists(data)) Directory.Delete(data, true);
		Application.persistentDataPath = data;

		foreach (string name in Screens) new GameObject(name);
		Transform profile = GameObject.Find("Profile").transform;
		Child("New Profile Button", Child("Profile Picker", profile));
		Transform grid = Child("Grid", Child("New Profile Picker", profile));
		foreach (string name in new[] { "Nono", "Arara", "Onca" })
		{
			Child(name, grid).gameObject.AddComponent<Button>().gameObject.AddComponent<ProfileChosen>();
		}
		foreach (string name in new[] { "EN", "FR", "PT" })
		{
			Child(name, GameObject.Find("Setting").transform).gameObject.AddComponent<Toggle>().gameObject.AddComponent<FlagItem>();
		}
		Transform parent = GameObject.Find("Parent").transform;
		Child("Selrilor Button", parent);
		Child("More Apps Button", parent);
		parent.gameObject.AddComponent<ParentMenu>();
		profile.gameObject.AddComponent<ProfileSelection>();
		new GameObject("Main Menu").AddComponent<MainMenuController>();

		Host.Run(0.1f);
		Console.WriteLine("At start: " + Showing());
		// The new profile button opens the grid; a grid profile clicked becomes a profile.
		grid.parent.gameObject.SetActive(true);
		grid.Find("Nono").GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Console.WriteLine("Profile picker: " + string.Join(", ", profile.Find("Profile Picker").Cast<Transform>().Select(t => t.name)));
		profile.Find("Profile Picker").Find("Nono").GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Console.WriteLine("After choosing Nono: " + Showing());
		Application.Quit();
		Console.WriteLine("Saved: " + string.Join(", ", Directory.GetFiles(data).Select(Path.GetFileName).OrderBy(f => f)));
	}

	static Transform Child(string name, Transform parent)
	{
		Transform child = new GameObject(name).transform;
		child.SetParent(parent, false);
		return child;
	}

	static string Showing()
	{
		return string.Join(", ", Screens.Where(name => GameObject.Find(name))) + " screen showing";
	}
}
