/*
 * Drives the menu, profile, save, language, purchase, map and navigation scripts through scenes
 * built from plain named GameObjects, then checks which screens are found, which files exist under
 * Application.persistentDataPath and what SaveLoadSystem holds. Persistence is checked by
 * triggering a save (quit, pause, purchase, exit) and calling Host.Reset, after which
 * SaveLoadSystem.Instance shows the values read back. Level progress is indexed from zero, so
 * slot.level[i] belongs to level i + 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	static readonly string[] Screens = { "Menu", "Profile", "Setting", "Parent" };

	static string Saved(string file)
	{
		return Path.Combine(Application.persistentDataPath, file);
	}

	/// <summary>
	/// Lists the screen names GameObject.Find returns, which in Unity are only the active ones.
	/// </summary>
	static string[] Showing()
	{
		return Screens.Where(name => GameObject.Find(name)).ToArray();
	}

	// The main menu scene: the four screens, the profile picker and a grid of new profiles.
	static GameObject MainMenu(params string[] grid)
	{
		foreach (string name in Screens) Make(name);
		GameObject profile = GameObject.Find("Profile");
		Make("New Profile Button", Make("Profile Picker", profile));
		GameObject gridObject = Make("Grid", Make("New Profile Picker", profile));
		// Each grid name becomes a Button with ProfileChosen under Grid, the entries the
		// new-profile picker offers.
		foreach (string name in grid) Make(name, gridObject).AddComponent<Button>().gameObject.AddComponent<ProfileChosen>();
		profile.AddComponent<ProfileSelection>();
		Make<MainMenuController>("Main Menu");
		// The Profile screen is returned so tests can reach its two pickers.
		return profile;
	}

	/// <summary>
	/// An empty selected slot opens the profile picker and a named one the main menu; either way
	/// exactly one screen is active, and CROSSAPP swaps it for Parent.
	/// </summary>
	[Theory]
	[InlineData("", "Profile")]
	[InlineData("Ana", "Menu")]
	public void MainMenuShowsProfilePickerWithoutProfileAndExactlyOneScreen(string slot, string screen)
	{
		SaveLoadSystem.Instance.selectedSlot = slot;
		MainMenu();
		Host.Frame();
		Assert.Equal(new[] { screen }, Showing());
		MainMenuController.instance.Show(MainMenuController.MainMenuScreen.CROSSAPP);
		Assert.Equal(new[] { "Parent" }, Showing());
	}

	[Fact]
	public void GridProfileClickedBecomesProfileThenLoadsAndIsDeleted()
	{
		Transform profile = MainMenu("Ana", "Bia").transform, picker = profile.Find("Profile Picker");
		Host.Frame();
		// The new profile button opens the grid.
		profile.Find("New Profile Picker").gameObject.SetActive(true);
		GameObject ana = GameObject.Find("Ana");
		// The first click on a grid entry creates Ana.sav and moves the entry into the profile
		// picker ahead of the new profile button; a second click on the same object selects the
		// slot and shows Menu.
		ana.GetComponent<Button>().onClick.Invoke();
		Assert.True(File.Exists(Saved("Ana.sav")));
		Assert.Equal(new[] { "Ana", "New Profile Button" }, picker.Cast<Transform>().Select(t => t.name));
		ana.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Ana", SaveLoadSystem.Instance.selectedSlot);
		Assert.Equal(new[] { "Menu" }, Showing());
		// Deleting removes both the save file and the name in config.slots.
		ProfileSelection.instance.DeleteProfile();
		Assert.False(File.Exists(Saved("Ana.sav")));
		Assert.Empty(SaveLoadSystem.Instance.config.slots);
	}

	[Fact]
	public void SavedProfilesLeaveGridAtStartAndNewProfileButtonHidesPastEight()
	{
		// With eight saved profiles their grid entries are gone after the first frame, leaving
		// only New, and the new profile button is hidden.
		string[] names = Enumerable.Range(1, 8).Select(i => "P" + i).ToArray();
		SaveLoadSystem.Instance.config.slots.AddRange(names);
		Transform profile = MainMenu(names.Concat(new[] { "New" }).ToArray()).transform;
		Host.Frame();
		Assert.Equal(new[] { "New" }, profile.Find("New Profile Picker").Find("Grid").Cast<Transform>().Select(t => t.name));
		Assert.False(profile.Find("Profile Picker").Find("New Profile Button").gameObject.activeSelf);
	}

	[Fact]
	public void ConfigAndChosenProfileAreSavedOnQuitAndPauseAndReadBack()
	{
		SaveLoadSystem save = SaveLoadSystem.Instance;
		save.NewSlot("Ana");
		save.LoadSlot("Ana");
		save.config.language = NonoLanguage.Portugal;
		save.config.fullversion = true;
		save.slot.level[3] = LevelProgress.Complete;
		save.slot.unlockedTreasure.Add(7);
		// Quitting saves both config and slot, so after Host.Reset a fresh SaveLoadSystem has
		// every value back.
		Application.Quit();
		Host.Reset();
		save = SaveLoadSystem.Instance;
		save.LoadSlot("Ana");
		Assert.Equal(NonoLanguage.Portugal, save.config.language);
		Assert.True(save.config.fullversion);
		Assert.Equal(new[] { "Ana" }, save.config.slots);
		Assert.Equal(LevelProgress.Complete, save.slot.level[3]);
		Assert.Equal(new[] { 7 }, save.slot.unlockedTreasure);

		// A pause event with false does not save, so France is lost on reset; with true it is
		// saved.
		save.config.language = NonoLanguage.France;
		Host.Pause(false);
		Host.Reset();
		Assert.Equal(NonoLanguage.Portugal, SaveLoadSystem.Instance.config.language);
		SaveLoadSystem.Instance.config.language = NonoLanguage.France;
		Host.Pause(true);
		Host.Reset();
		Assert.Equal(NonoLanguage.France, SaveLoadSystem.Instance.config.language);
	}

	[Fact]
	public void SavedLanguageFlagIsOnAndSwitchedFlagSetsLanguageAndFullscreenFollows()
	{
		// With France saved, only the FR flag is on after the first frame; turning PT on sets
		// Portugal.
		SaveLoadSystem.Instance.config.language = NonoLanguage.France;
		Toggle[] flags = new[] { "EN", "FR", "PT" }.Select(name => Make<Toggle>(name)).ToArray();
		foreach (Toggle flag in flags) flag.gameObject.AddComponent<FlagItem>();
		Host.Frame();
		Assert.Equal(new[] { false, true, false }, flags.Select(f => f.isOn));
		flags[2].isOn = true;
		Assert.Equal(NonoLanguage.Portugal, SaveLoadSystem.Instance.config.language);
		Utility utility = Make<Utility>("Utility");
		utility.SetFullScreen(true);
		Assert.True(Screen.fullScreen);
		utility.SetFullScreen(false);
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void FullVersionPurchaseAnswersUnpaidUnlessTestPays()
	{
		IAPHelper helper = Make<IAPHelper>("Buy");
		int successes = 0, failures = 0;
		helper.onSuccess.AddListener(() => successes++);
		IAPNonoSystem.Instance.onFail.AddListener(() => failures++);
		Image overlay = IAPNonoSystem.Instance.GetComponent<Image>();
		Host.Frame();
		// UnlockFullversion enables the overlay while the purchase waits; the store answers
		// declined on the next frame, which hides it, fires onFail once and writes no config file.
		helper.UnlockFullversion();
		Assert.True(overlay.enabled);
		Host.Frame();
		Assert.False(overlay.enabled);
		Assert.Equal((0, 1), (successes, failures));
		Assert.False(SaveLoadSystem.Instance.config.fullversion);
		Assert.False(File.Exists(Saved(SaveLoadSystem.CONFIG_FILE)));

		// The flag pays only the next purchase; onSuccess fires and the full version survives
		// Host.Reset, so it was saved.
		UnityPurchasing.testPaysNextPurchase = true;
		helper.UnlockFullversion();
		Host.Frame();
		Assert.Equal((1, 1), (successes, failures));
		Host.Reset();
		Assert.True(SaveLoadSystem.Instance.config.fullversion);
	}

	// The map scene: levels under a parent with the map sound and Utility, and the IAP panel.
	static GameObject MapLevel(GameObject map, string level)
	{
		GameObject item = Make(level, map);
		// The clickable map sprite gets a SpriteButton and the BoxCollider2D that locking turns
		// off.
		Make("map", item).AddComponent<SpriteButton>().gameObject.AddComponent<BoxCollider2D>();
		GameObject hexes = Make("hexes", item);
		Make<SpriteRenderer>("hex", hexes);
		// The scene name is "level" plus the level name, so level 1 loads level1, as checked
		// below.
		item.AddComponent<MapItem>().scene = "level" + level;
		return item;
	}

	[Fact]
	public void MapLocksLevelsFadesOpenedOnesAndAsksForFullVersionPastTwo()
	{
		// Index 2 unlocks level 3, the level that needs the full version below.
		SaveLoadSystem.Instance.slot.level[2] = LevelProgress.Unlocked;
		Animator iap = Make<Animator>("IAP");
		GameObject map = Make("Map");
		AudioClip clip = new AudioClip("map");
		map.AddComponent<AudioSource>().clip = clip;
		map.AddComponent<Utility>();
		GameObject first = MapLevel(map, "1"), third = MapLevel(map, "3"), fourth = MapLevel(map, "4");
		// After 1.6 s the locked level 4 is at half alpha with its collider off, and level 1 has
		// faded its hex to alpha 0 and scaled it to 0.5.
		Host.Run(1.6f);
		SpriteRenderer locked = fourth.transform.Find("map").GetComponent<SpriteRenderer>();
		Assert.Equal(0.5f, locked.color.a);
		Assert.False(locked.GetComponent<BoxCollider2D>().enabled);
		Transform hex = first.transform.Find("hexes").GetChild(0);
		Assert.Equal(0f, hex.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, hex.localScale.x, 3);

		// Without the full version, clicking level 3 toggles the IAP animator and loads nothing;
		// level 1 loads its scene and the map clip plays on a persistent audio source.
		third.transform.Find("map").GetComponent<SpriteButton>().OnPointerClick(Pointer());
		Assert.True(iap.GetBool("toggle"));
		Assert.Equal("", Application.loadedLevelName);
		first.transform.Find("map").GetComponent<SpriteButton>().OnPointerClick(Pointer());
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(clip, GameObject.Find("~Persistant Audio Source").GetComponent<AudioSource>().lastPlayed);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ParentMenuWithFullVersionHidesSelrilorAndMovesMoreApps(bool fullversion)
	{
		// With the full version the Selrilor button is hidden and More Apps takes its spot at x 1;
		// without it both stay.
		SaveLoadSystem.Instance.config.fullversion = fullversion;
		GameObject parent = Make("Parent");
		GameObject selrilor = Make("Selrilor Button", parent), moreApps = Make("More Apps Button", parent);
		selrilor.transform.position = new Vector3(1, 2);
		moreApps.transform.position = new Vector3(3, 4);
		parent.AddComponent<ParentMenu>();
		Assert.Equal(!fullversion, selrilor.activeSelf);
		Assert.Equal(fullversion ? 1 : 3, moreApps.transform.position.x);
	}

	[Fact]
	public void NavigationProgressBackKeyUrlAndQuit()
	{
		// PreviousScene returns to first after ChangeScene; without the full version, level5
		// through ChangeSceneFullVersionCheck goes to mapscene instead.
		Application.LoadLevel("first");
		Utility utility = Make<Utility>("Utility");
		utility.ChangeScene("second");
		utility.PreviousScene();
		Assert.Equal("first", Application.loadedLevelName);
		utility.ChangeSceneFullVersionCheck("level5");
		Assert.Equal("mapscene", Application.loadedLevelName);
		utility.ChangeScene("level1");
		utility.ReloadScene();
		Assert.Equal("level1", Application.loadedLevelName);

		// slot.level[1] and [2] are levels 2 and 3: level 2 is Complete and level 3 reads Progress
		// once the LevelSetters have run a frame.
		utility.CompleteLevel(2);
		utility.UnlockLevel(3);
		Make<LevelSetter>("Level 2").level = 2;
		Make<LevelSetter>("Level 3").level = 3;
		int backs = 0;
		Make<BackButtonHandler>("Back").BackEvent.AddListener(() => backs++);
		Host.Frame();
		Assert.Equal(new[] { LevelProgress.Complete, LevelProgress.Progress }, SaveLoadSystem.Instance.slot.level.Skip(1).Take(2));
		// After Escape and two frames BackEvent has fired once.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, backs);

		// ExitGame requests quit and also writes the config file.
		utility.OpenURL("https://example.org");
		Assert.Equal("https://example.org", Host.openedURL);
		utility.ExitGame();
		Assert.True(Host.quitRequested);
		Assert.True(File.Exists(Saved(SaveLoadSystem.CONFIG_FILE)));
	}
}
