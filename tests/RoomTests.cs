/*
 * Drives the room scripts through xUnit by building, by hand, the objects each script looks up,
 * then adding the script and poking it with clicks, drags and drops. Host.Run advances time
 * between steps, and the asserts check texts, active flags, scroll positions, sounds and saved
 * progress. The Scene base resets the host around every test and gives each one its own temporary
 * save folder, so progress written through SaveLoadSystem.Instance starts fresh in every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : Scene
{
	/// <summary>
	/// The tests rely on this order: index 0 is the up button and index 1 the down button.
	/// </summary>
	static SpriteButton[] UpDownButtons()
	{
		return new[] { Make<SpriteButton>("menu-up-button"), Make<SpriteButton>("menu-down-button") };
	}

	/// <summary>
	/// Each entry starts inactive, and each of its two descriptions is just a language code, so the
	/// asserted text shows which language the gallery picked; minimumLevel decides whether the
	/// entry is offered.
	/// </summary>
	static GalleryItem GalleryEntry(GameObject items, string name, int minimumLevel)
	{
		GameObject item = Make(name, items);
		item.SetActive(false);
		GalleryItem entry = item.AddComponent<GalleryItem>();
		entry.minimumLevel = minimumLevel;
		entry.descriptions = new[]
		{
			new GalleryItemDescription { language = NonoLanguage.English, nameItem = name, description = "en" },
			new GalleryItemDescription { language = NonoLanguage.France, nameItem = name, description = "fr" }
		};
		return entry;
	}

	[Fact]
	public void GalleryShowsUnlockedItemsInSavedLanguageAndPagesBetweenEnds()
	{
		// With French saved and level 0 at Progress, Acai (0) and Cacau (1) can be paged to but
		// Locked (2) is never reached, as the paging below shows.
		SaveLoadSystem.Instance.config.language = NonoLanguage.France;
		SaveLoadSystem.Instance.slot.level[0] = LevelProgress.Progress;
		SpriteButton[] buttons = UpDownButtons();
		GameObject gallery = Make("Gallery"), background = Make("Background", gallery);
		Text number = Make("Number Text", background, true).AddComponent<Text>();
		Text description = Make("Description Text", Make("Panel", background), true).AddComponent<Text>();
		GameObject items = Make("Items", gallery);
		GalleryEntry(items, "Locked", 2);
		GalleryEntry(items, "Acai", 0);
		GalleryEntry(items, "Cacau", 1);
		gallery.AddComponent<GallerySystem>();
		// Lets the gallery's start-up run before the texts are read.
		Host.Run(0.04f);
		// The number is one-based, and the description is the item name, a blank line, then the
		// French text.
		Assert.Equal(("# 1", "Acai\n\nfr"), (number.text, description.text));
		buttons[1].OnPointerClick(Pointer());
		// The second click down does not move past Cacau, so paging stops at the last unlocked
		// item.
		buttons[1].OnPointerClick(Pointer());
		Assert.Equal(("# 2", "Cacau\n\nfr"), (number.text, description.text));
		buttons[0].OnPointerClick(Pointer());
		// Likewise the second click up stays on the first item.
		buttons[0].OnPointerClick(Pointer());
		Assert.Equal("# 1", number.text);
		// GetComponentsInChildren skips inactive objects by default, so this checks that only the
		// shown entry is active.
		Assert.Equal(new[] { "Acai" }, items.GetComponentsInChildren<GalleryItem>().Select(i => i.name));
	}

	static TreasureItem Treasure(string id)
	{
		GameObject item = Make(id);
		Make<Animator>("unlocked", item);
		Make("locked", item);
		item.AddComponent<AudioSource>();
		return item.AddComponent<TreasureItem>();
	}

	[Fact]
	public void TreasureRoomShowsUnlockedTreasuresTapsAndScrollsBetweenEnds()
	{
		// Only id 3 is unlocked, so treasure "3" shows its unlocked child and "4" shows its locked
		// one.
		SaveLoadSystem.Instance.slot.unlockedTreasure.Add(3);
		TreasureItem found = Treasure("3"), missing = Treasure("4");
		Assert.Equal((true, false), (found.transform.Find("unlocked").gameObject.activeSelf, found.transform.Find("locked").gameObject.activeSelf));
		Assert.Equal((false, true), (missing.transform.Find("unlocked").gameObject.activeSelf, missing.transform.Find("locked").gameObject.activeSelf));
		// Tapping sets tapped on the unlocked animator even for the locked item, but only the
		// unlocked item plays its sound.
		foreach (TreasureItem item in new[] { found, missing }) item.OnPointerClick(Pointer());
		Assert.True(missing.transform.Find("unlocked").GetComponent<Animator>().GetBool("tapped"));
		Assert.Equal((true, false), (found.GetComponent<AudioSource>().isPlaying, missing.GetComponent<AudioSource>().isPlaying));

		SpriteButton[] buttons = UpDownButtons();
		ScrollRect scroll = Make<TreasureSystem>("Treasures").GetComponent<ScrollRect>();
		// One click up moves the position to 0.2, so five steps cover the list; the six extra
		// clicks each way check that it clamps at 1 and at 0.
		buttons[0].OnPointerClick(Pointer());
		Assert.Equal(0.2f, scroll.verticalNormalizedPosition, 3);
		for (int i = 0; i < 6; i++) buttons[0].OnPointerClick(Pointer());
		Assert.Equal(1f, scroll.verticalNormalizedPosition);
		for (int i = 0; i < 6; i++) buttons[1].OnPointerClick(Pointer());
		Assert.Equal(0f, scroll.verticalNormalizedPosition);
	}

	[Fact]
	public void StarsFillBarShowTrophiesAndGameOverAfterFour()
	{
		GameoverPanel panel = Make<GameoverPanel>("Game Over");
		StarsManager stars = Stars();
		RectTransform full = (RectTransform)stars.transform.Find("Full");
		Transform trophies = GameObject.Find("Trophies").transform;
		Assert.Equal(0, full.sizeDelta.x);
		// Each star is a quarter of the 400 width, so 0.5 gives 50, and 5 would give 500 but
		// clamps to 400.
		stars.Value = 0.5f;
		Assert.Equal(50, full.sizeDelta.x);
		Assert.False(trophies.GetChild(0).gameObject.activeSelf);
		// Steps of 4/3, as MG2 gives with three sets: the last passes two whole stars.
		stars.Value = 4f / 3;
		// Passing the first whole star turns on trophy 0, spawns a particle clone and plays the
		// bar's sound.
		Assert.True(trophies.GetChild(0).gameObject.activeSelf);
		Assert.True(GameObject.Find("Particle(Clone)"));
		Assert.True(stars.GetComponent<AudioSource>().isPlaying);
		stars.Value = 8f / 3;
		// The jump to 5 passes the last stars at once, and every trophy is then on.
		stars.Value = 5;
		Assert.Equal(400, full.sizeDelta.x);
		Assert.True(trophies.Cast<Transform>().All(t => t.gameObject.activeSelf));
		// The game over panel appears between 1.9 and 2.1 seconds after the bar fills.
		Host.Run(1.9f);
		Assert.False(panel.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.True(panel.gameObject.activeSelf);
	}

	[Fact]
	public void TrophyFliesToChestJoinsTreasuresOnceAndChestHides()
	{
		// Treasure 5 is already saved, so trophy "5" must not be added a second time.
		SaveLoadSystem.Instance.slot.unlockedTreasure.Add(5);
		GameObject chest = Make<ChestTrophy>("Chest").gameObject;
		chest.transform.position = new Vector3(5, 0);
		Assert.False(chest.activeSelf);
		Make<TrophyItem>("7");
		Make<TrophyItem>("5");
		// After 0.6 seconds the chest is shown and trophy 7 has grown to scale 3.
		Host.Run(0.6f);
		Assert.True(chest.activeSelf);
		Assert.Equal(3f, GameObject.Find("7").transform.localScale.x, 3);
		// By 3 seconds trophy 7 is destroyed and 7 is appended once after 5.
		Host.Run(2.4f);
		Assert.False(GameObject.Find("7"));
		Assert.Equal(new[] { 5, 7 }, SaveLoadSystem.Instance.slot.unlockedTreasure);
		Assert.True(chest.activeSelf);
		// The chest hides after another 1.5 seconds.
		Host.Run(1.5f);
		Assert.False(chest.activeSelf);
	}

	[Fact]
	public void MinigameStopsSceneAndRemovingItRestoresSceneAsItWas()
	{
		GameObject scene = Make("Scene"), shown = Make("Default Object", scene);
		SpriteRenderer drawn = shown.AddComponent<SpriteRenderer>(), hidden = Make<SpriteRenderer>("Scene Object", scene);
		hidden.enabled = false;
		BoxCollider2D collider = shown.AddComponent<BoxCollider2D>();
		AudioSource sound = shown.AddComponent<AudioSource>();
		Animator animator = shown.AddComponent<Animator>();
		SceneController controller = scene.AddComponent<SceneController>();
		Make("Minigame");
		controller.LoadMinigame("mg1");
		// Only the first of the two loads reaches Host.additiveLevels.
		controller.LoadMinigame("mg2");
		Assert.Equal(new[] { "mg1" }, Host.additiveLevels);
		// Loading stops the scene: renderers and colliders are disabled, volume and animator speed
		// drop to 0, and the scene's objects are deactivated.
		Assert.Equal((false, false, 0f, 0f), (drawn.enabled, collider.enabled, sound.volume, animator.speed));
		Assert.False(shown.activeSelf || hidden.gameObject.activeSelf);
		// Reloading destroys the Minigame object and loads mg1 again.
		Make<Utility>("Utility").ReloadMinigame();
		Assert.False(GameObject.Find("Minigame"));
		Assert.Equal(new[] { "mg1", "mg1" }, Host.additiveLevels);
		// A new Minigame object is made for RemoveMinigame to destroy.
		Make("Minigame");
		GameObject.Find("Utility").GetComponent<Utility>().RemoveMinigame();
		// Removal restores each value as it was, so the renderer that started disabled stays
		// disabled.
		Assert.Equal((true, false, true, 1f, 1f), (drawn.enabled, hidden.enabled, collider.enabled, sound.volume, animator.speed));
		Assert.True(shown.activeSelf && hidden.gameObject.activeSelf);
		Assert.False(GameObject.Find("Minigame"));
	}

	[Fact]
	public void PlantingCollectsScrollsDragsAndGrowsMatchingSeeds()
	{
		Make<Camera>("Camera");
		Animator nono = Nono();
		Make<Inventory>("Inventory");
		GameObject particle = Make("Pick Particle");
		DragDropEffectManager effects = Make<DragDropEffectManager>("Effects");
		effects.pickParticleEffect = particle;
		effects.pickSoundEffect = new AudioClip("pick");
		effects.wrongMatchSoundEffect = new AudioClip("wrong");
		GameObject seeds = Make("Seeds");
		// Five seeds, and only the first carries "corn".
		DraggableItem[] items = Enumerable.Range(0, 5).Select(i => Make("Seed " + i, seeds).AddComponent<DraggableItem>()).ToArray();
		items[0].data = "corn";
		Transform inventory = Inventory.instance.transform;
		// At start every seed has moved out of Seeds into the inventory and a pick particle has
		// been spawned.
		Assert.Equal(0, seeds.transform.childCount);
		Assert.True(GameObject.Find("Pick Particle(Clone)"));
		Host.Run(0.6f);
		// The inventory shows four seeds at a time, and ScrollDown shifts that window by one.
		Assert.Equal(new[] { true, true, true, true, false }, inventory.Cast<Transform>().Select(t => t.gameObject.activeSelf));
		Inventory.instance.ScrollDown();
		Assert.Equal(new[] { false, true, true, true, true }, inventory.Cast<Transform>().Select(t => t.gameObject.activeSelf));
		Inventory.instance.ScrollUp();
		Assert.True(inventory.GetChild(0).gameObject.activeSelf);

		Vector3 start = items[0].transform.position;
		items[0].OnBeginDrag(Pointer());
		Assert.Equal(effects.pickSoundEffect, effects.GetComponent<AudioSource>().lastPlayed);
		// Dragging to this screen point puts the seed at world x 0.
		items[0].OnDrag(Pointer(null, new Vector2(480, 320)));
		Assert.Equal(0f, items[0].transform.position.x);
		// Ending the drag without a drop eases the seed back to its start and to scale 1 within
		// 0.3 seconds.
		items[0].OnEndDrag(Pointer());
		Host.Run(0.3f);
		Assert.Equal(start.y, items[0].transform.position.y, 3);
		Assert.Equal(1f, items[0].transform.localScale.x, 3);

		GameObject plant = Make("Corn Plant");
		DroppableField field = Make<AudioSource>("Field").gameObject.AddComponent<DroppableField>();
		field.plants.Add(new SeedField { data = "corn", plant = plant });
		// Seed 1 has no data, so it fails the corn match, sets Nono's wrong flag and plays the
		// wrong sound.
		field.OnDrop(new UnityEngine.EventSystems.PointerEventData { pointerDrag = items[1].gameObject, pointerCurrentRaycast = Pointer(field.gameObject).pointerCurrentRaycast });
		Assert.True(nono.GetBool("wrong"));
		Assert.Equal(effects.wrongMatchSoundEffect, effects.GetComponent<AudioSource>().lastPlayed);
		// The matching drop plants a clone under the field, plays the field's sound, returns the
		// seed to Seeds and leaves four seeds in the inventory.
		field.OnDrop(new UnityEngine.EventSystems.PointerEventData { pointerDrag = items[0].gameObject, pointerCurrentRaycast = Pointer(field.gameObject).pointerCurrentRaycast });
		Assert.Equal("Corn Plant(Clone)", field.transform.GetChild(0).name);
		Assert.True(field.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(seeds.transform, items[0].transform.parent);
		Assert.Equal(4, inventory.childCount);
	}
}
