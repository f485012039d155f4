/*
 * Plays each minigame controller through a hand-built scene: named parts are made under a root,
 * the controller is added last, and the test clicks or drags items directly with Pointer events
 * while Host.Run advances time past each animation. Progress is read from StarsManager.Value,
 * Nono's win and wrong bools and which level objects are active. Inactive builds disabled level
 * objects, and ScreenPoint turns world positions into screen points for mouse input.
 */
using System.Collections.Generic;
using System.Linq;
using Minigame1;
using Minigame2;
using UnityEngine;
using Xunit;

public class MinigameTests : Scene
{
	static readonly Sprite Apple = new Sprite("apple"), Banana = new Sprite("banana");

	/// <summary>
	/// T is added to a child made inactive first, so the component exists before the object is ever
	/// active and the controllers decide when to activate it.
	/// </summary>
	static T Inactive<T>(string name, GameObject parent) where T : Component
	{
		GameObject obj = Make(name, parent);
		obj.SetActive(false);
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// World (x, y) maps to screen pixels; for example (0, 4) gives (480, 576) and (3, -3) gives
	/// (672, 128).
	/// </summary>
	static Vector2 ScreenPoint(float x, float y)
	{
		// The main camera sits at the origin with size 5 on 960x640: 7.5 by 5 world units a side.
		return new Vector2((x / 7.5f + 1) * 480, (y / 5 + 1) * 320);
	}

	[Fact]
	public void MG1RightFruitScoresAfterBiteWrongOneDropsAndFourStarsStop()
	{
		// A camera of size 5 gives the controller bounds of ±7.5 by ±5, asserted after the first
		// frame.
		Make<Camera>("Camera");
		Animator nono = Nono();
		StarsManager stars = Stars();
		GameObject root = Make("MG1"), controllerObject = Make("Controller", root), fruits = Make("Fruits", controllerObject);
		Make<SpriteRenderer>("Target", root).sprite = Apple;
		Animator parrot = Make<Animator>("Parrot", root);
		Make("Bubble", root);
		// Fruit 0 is the apple that matches Target; fruits 1 and 2 are bananas, and fruit 2 starts
		// off-screen at x -20.
		MG1Fruit[] fruit = new[] { Apple, Banana, Banana }.Select((sprite, i) =>
		{
			SpriteRenderer r = Make<SpriteRenderer>("Fruit " + i, fruits);
			r.sprite = sprite;
			r.transform.position = new Vector3(i == 2 ? -20 : i * 2, 0);
			r.gameObject.AddComponent<BoxCollider2D>();
			return r.gameObject.AddComponent<MG1Fruit>();
		}).ToArray();
		fruits.AddComponent<MG1Parallax>().sprites = new[] { Apple };
		MG1Controller controller = controllerObject.AddComponent<MG1Controller>();
		GameObject sky = Make("Sky");
		SpriteRenderer top = Make<SpriteRenderer>("Top", sky), bottom = Make<SpriteRenderer>("Base", sky);
		Sprite[] colors = { new Sprite("dawn"), new Sprite("day") };
		sky.AddComponent<MG1Sky>().colors = colors;
		Host.Frame();
		Assert.Equal((-7.5f, 7.5f, -5f, 5f), (controller.xLeft, controller.xRight, controller.yBottom, controller.yTop));
		// The parallax moves the off-screen fruit to the right of 7.5 and gives it a sprite from
		// its list, whose only entry is Apple.
		Assert.True(fruit[2].transform.position.x > 7.5f);
		Assert.Equal(Apple, fruit[2].rendererRef.sprite);

		// A wrong pick takes 0.5 stars at once (1.5 to 1), fails the parrot and Nono, and turns
		// off the fruit's collider; within 1 s it falls below the bottom edge at -5.
		stars.Value = 1.5f;
		fruit[1].OnPointerClick(Pointer());
		Assert.Equal(1f, stars.Value);
		Assert.True(parrot.GetBool("fail") && nono.GetBool("wrong"));
		Assert.False(fruit[1].colliderRef.enabled);
		Host.Run(1);
		Assert.True(fruit[1].transform.position.y < -5);
		// At one star the sky shows dawn under day, with the top at alpha 0.2.
		Assert.Equal((colors[0], colors[1]), (bottom.sprite, top.sprite));
		Assert.Equal(0.2f, top.color.a, 3);

		// The right pick raises speed to 1.25 at once but adds its 0.25 stars only after the bite,
		// 0.42 s later, and then hides the fruit.
		fruit[0].OnPointerClick(Pointer());
		Assert.Equal((1f, 1.25f), (stars.Value, controller.speed));
		Host.Run(0.42f);
		Assert.Equal(1.25f, stars.Value);
		Assert.False(fruit[0].gameObject.activeSelf);

		// From 3.75 one right pick reaches four stars; the game then stops at speed 0, the wrong
		// pick after it takes nothing off, Bubble and Target are no longer found, and the top sky
		// is at alpha 0.6.
		stars.Value = 3.75f;
		fruit[2].transform.position = Vector3.zero;
		fruit[2].OnPointerClick(Pointer());
		Host.Run(0.42f);
		fruit[1].OnPointerClick(Pointer());
		Host.Run(1);
		Assert.Equal(0.6f, top.color.a, 3);
		Assert.Equal((4f, 0f), (stars.Value, controller.speed));
		Assert.False(GameObject.Find("Bubble") || GameObject.Find("Target"));
	}

	[Fact]
	public void MG2SetDropsFruitLeftClicksSpawnRightAndLevelArmScoresTheSet()
	{
		StarsManager stars = Stars();
		GameObject root = Make("MG2"), controller = Make("Controller", root);
		controller.AddComponent<AudioSource>();
		Make("Left Position", controller);
		Make("Right Position", controller);
		Dictionary<string, GameObject> templates = new[] { "Lime", "Apple", "Orange", "Watermelon" }.ToDictionary(name => name, name =>
		{
			GameObject fruit = Make<AudioSource>(name, controller).gameObject;
			fruit.AddComponent<Rigidbody2D>().isKinematic = true;
			fruit.AddComponent<MG2FruitClickHandler>();
			return fruit;
		});
		Transform arm = Make("Arm", Make("Balance", root)).transform;
		Transform right = Make("Right Fruits", root).transform, left = Make("Left Fruits", root).transform;
		GameObject sets = Make("Fruits To Balance", root);
		// Each set holds one Watermelon; only set 1 enables the lime.
		for (int i = 0; i < 2; i++)
		{
			MG2FruitToBalance set = Inactive<MG2FruitToBalance>("Set " + i, sets);
			set.fruits = new[] { templates["Watermelon"] };
			set.limeEnabled = i == 1;
		}
		controller.AddComponent<MG2Controller>();
		// After 0.1 s set 0 has put its watermelon on the left, and with lime off the Lime
		// template is hidden while Apple stays.
		Host.Run(0.1f);
		Assert.Equal(1, left.childCount);
		Assert.False(templates["Lime"].activeSelf);
		Assert.True(templates["Apple"].activeSelf);

		// Each click on a template spawns a non-kinematic copy under Right Fruits and plays the
		// controller's sound; clicking a spawned copy removes it after a frame.
		templates["Apple"].GetComponent<MG2FruitClickHandler>().OnPointerClick(Pointer());
		templates["Apple"].GetComponent<MG2FruitClickHandler>().OnPointerClick(Pointer());
		Assert.Equal(2, right.childCount);
		Assert.False(right.GetChild(0).GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(controller.GetComponent<AudioSource>().isPlaying);
		right.GetChild(0).GetComponent<MG2FruitClickHandler>().OnPointerClick(Pointer());
		Host.Frame();
		Assert.Equal(1, right.childCount);

		// Tilted 20 degrees the arm earns nothing in 5.1 s; at -1 degree, which the Quaternion
		// here reports as (-1 % 360 + 360) % 360 = 359, the set scores 2 stars, clears the right
		// side and moves on to set 1, whose lime shows the Lime template.
		arm.rotation = Quaternion.Euler(0, 0, 20);
		Host.Run(5.1f);
		Assert.Equal(0f, stars.Value);
		arm.rotation = Quaternion.Euler(0, 0, -1);
		Host.Run(5.1f);
		Assert.Equal(2f, stars.Value);
		Assert.Equal(0, right.childCount);
		Assert.True(sets.transform.GetChild(1).gameObject.activeSelf && !sets.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(templates["Lime"].activeSelf);
	}

	static MG3Card[] Cards(Transform level)
	{
		return level.Cast<Transform>().Select(t => t.GetComponent<MG3Card>()).ToArray();
	}

	[Fact]
	public void MG3DealsPairsMatchesCountDownWrongPairsTurnBackAndLevelsGiveStars()
	{
		Animator nono = Nono();
		StarsManager stars = Stars();
		GameObject root = Make("MG3");
		// Level 1 has four cards and levels 2 to 4 two each, all starting with a Banana face.
		for (int level = 1; level <= 4; level++)
		{
			GameObject levelObject = Make(level.ToString(), root);
			levelObject.SetActive(false);
			for (int i = 0; i < (level == 1 ? 4 : 2); i++)
			{
				GameObject card = Make("Card " + i, levelObject);
				Make<SpriteRenderer>("Face", card).sprite = Banana;
				card.AddComponent<Animator>();
				card.AddComponent<MG3Card>();
			}
		}
		root.AddComponent<AudioSource>();
		MG3Controller controller = root.AddComponent<MG3Controller>();
		controller.sprites = Enumerable.Range(0, 5).Select(i => new Sprite("s" + i)).ToList();
		Host.Frame();
		// Sorted by sprite name, cards 0 and 1 share a sprite and so do 2 and 3: two pairs drawn
		// from the five sprites.
		MG3Card[] cards = Cards(root.transform.Find("1")).OrderBy(c => c.targetSprite.name).ToArray();
		Assert.Equal(2, cards.Select(c => c.targetSprite).Distinct().Count());
		Assert.Equal(cards[0].targetSprite, cards[1].targetSprite);

		// A mismatched pair triggers wrong, and within 1.5 s card 0 shows Banana again.
		cards[0].OnPointerClick(Pointer());
		cards[2].OnPointerClick(Pointer());
		Assert.True(nono.GetBool("wrong"));
		Host.Run(1.5f);
		Assert.Equal(Banana, cards[0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		// Clicking all four in order matches 0 with 1 and 2 with 3 and plays the sound; 0.5 s
		// later a star is given and level 2 replaces level 1.
		foreach (MG3Card card in cards) card.OnPointerClick(Pointer());
		Assert.True(root.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.5f);
		Assert.Equal(1f, stars.Value);
		Assert.True(root.transform.Find("2").gameObject.activeSelf && !root.transform.Find("1").gameObject.activeSelf);

		// Each later level is one pair, so one pass of clicks and 0.5 s finish it, ending at four
		// stars.
		for (int level = 2; level <= 4; level++)
		{
			foreach (MG3Card card in Cards(root.transform.Find(level.ToString()))) card.OnPointerClick(Pointer());
			Host.Run(0.5f);
		}
		Assert.Equal(4f, stars.Value);

		// Shuffle keeps exactly the same twenty values, only reordered.
		List<int> shuffled = Enumerable.Range(0, 20).ToList();
		shuffled.Shuffle();
		Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(i => i));
	}

	[Fact]
	public void MG5LensDragsAndClickOnTargetScoresWhileWrongOneGoesBack()
	{
		Make<Camera>("Camera");
		Animator nono = Nono();
		StarsManager stars = Stars();
		GameObject root = Make("MG5"), controllerObject = Make("Controller", root), picture = Make("Minigame Object", root);
		Make("Background", root);
		Make("Bubble", root);
		SpriteRenderer bubble = Make<SpriteRenderer>("Bubble Target", root);
		GameObject targets = Make("Target", root);
		// Frog sits at (3, -3) and Bird at (-3, -3); the sprite list pairs Frog with Apple and
		// Bird with Banana, so the bubble's sprite tells which one is the target.
		foreach ((string name, float x) in new[] { ("Frog", 3f), ("Bird", -3f) }) Make<BoxCollider2D>(name, targets).transform.position = new Vector3(x, -3);
		SpriteRenderer lensRenderer = Make<SpriteRenderer>("Lens", picture);
		lensRenderer.sprite = new Sprite("lens", 15, 10);
		lensRenderer.material.SetTextureScale("_AlphaTex", new Vector2(2, 2));
		CircleCollider2D lensCollider = lensRenderer.gameObject.AddComponent<CircleCollider2D>();
		MG5Mask lens = lensRenderer.gameObject.AddComponent<MG5Mask>();
		// The controller is added while its object is inactive, so its particle and sprites are
		// set before activation; once active, the picture and targets stay hidden until
		// StartMinigame.
		controllerObject.SetActive(false);
		MG5Controller controller = controllerObject.AddComponent<MG5Controller>();
		controller.particle = Make("Sparkle");
		controller.sprites = new List<MG5TargetSprite> { new MG5TargetSprite { name = "Frog", sprite = Apple }, new MG5TargetSprite { name = "Bird", sprite = Banana } };
		controllerObject.SetActive(true);
		Assert.False(picture.activeSelf || targets.activeSelf);
		controller.StartMinigame();

		// Dragging to world (0, 4) moves the lens collider offset to y 4 and the alpha texture
		// offset to -1.3.
		lens.OnDrag(Pointer(null, ScreenPoint(0, 4)));
		Assert.Equal(4f, lensCollider.offset.y, 3);
		Assert.Equal(-1.3f, lensRenderer.material.GetTextureOffset("_AlphaTex").y, 3);
		string target = bubble.sprite == Apple ? "Frog" : "Bird";
		// With the lens still at (0, 4), a click on the target's spot scores nothing.
		lens.OnPointerClick(Pointer(null, ScreenPoint(target == "Frog" ? 3 : -3, -3)));
		Assert.Equal(0f, stars.Value);

		// A click on the other animal counts as wrong and hides the picture.
		lens.OnPointerClick(Pointer(null, ScreenPoint(target == "Frog" ? -3 : 3, -3)));
		Assert.True(nono.GetBool("wrong"));
		Assert.False(picture.activeSelf);
		// After a restart the mouse is moved onto the target, and the click there adds the last
		// half star, sparkles at the target's x with z 20, and drops the found sprite from the
		// list.
		controller.StartMinigame();
		stars.Value = 3.5f;
		target = bubble.sprite == Apple ? "Frog" : "Bird";
		Host.MoveMouse(ScreenPoint(target == "Frog" ? 3 : -3, -3));
		lens.OnPointerClick(Pointer(null, Input.mousePosition));
		Assert.Equal(4f, stars.Value);
		Vector3 sparkle = GameObject.Find("Sparkle(Clone)").transform.position;
		Assert.Equal((target == "Frog" ? 3 : -3, 20f), ((float)System.Math.Round(sparkle.x, 3), sparkle.z));
		Assert.True(nono.GetBool("win"));
		Assert.DoesNotContain(controller.sprites, s => s.name == target);
		Assert.False(GameObject.Find("Bubble") || GameObject.Find("Bubble Target"));
	}

	[Fact]
	public void MG6FirstClickHighlightsPairWinsStarAndNextLevelWrongPickResets()
	{
		Animator nono = Nono();
		StarsManager stars = Stars();
		GameObject root = Make("MG6"), controllerObject = Make("Controller", root);
		GameObject[] highlights = { Make("Highlight 1", root), Make("Highlight 2", root) };
		for (int i = 0; i < 3; i++) Make<SpriteRenderer>("Item " + i, controllerObject).gameObject.AddComponent<MG6Item>();
		MG6Controller controller = controllerObject.AddComponent<MG6Controller>();
		// Collection i holds the sprites of level i, their names starting with the level number.
		controller.collections = Enumerable.Range(0, 4).Select(level => new MG6SpriteCollection { sprites = new List<Sprite> { new Sprite(level + "a"), new Sprite(level + "b") } }).ToList();
		Assert.False(highlights[0].activeSelf || highlights[1].activeSelf);
		Host.Frame();
		for (int level = 0; level < 4; level++)
		{
			// Each level shows three items, two sharing a sprite and one odd; sorting by name
			// gives the pair a fixed order.
			MG6Item[] items = controllerObject.GetComponentsInChildren<MG6Item>().OrderBy(i => i.GetComponent<SpriteRenderer>().sprite.name).ToArray();
			MG6Item[] pair = items.GroupBy(i => i.GetComponent<SpriteRenderer>().sprite).Single(g => g.Count() == 2).ToArray();
			Assert.StartsWith(level.ToString(), pair[0].GetComponent<SpriteRenderer>().sprite.name);
			MG6Item odd = items.Except(pair).Single();
			// Clicking the odd item lights the first highlight, and a pair item after it is wrong
			// and lights the second; 0.5 s later both are off.
			odd.OnPointerClick(Pointer());
			Assert.True(highlights[0].activeSelf);
			pair[0].OnPointerClick(Pointer());
			Assert.True(nono.GetBool("wrong") && highlights[1].activeSelf);
			Host.Run(0.5f);
			Assert.False(highlights[0].activeSelf || highlights[1].activeSelf);
			// Clicking the pair gives one star and a win; the repeat click on pair[1] adds none,
			// so stars equal level + 1, and the 0.6 s wait lets the next level deal.
			pair[0].OnPointerClick(Pointer());
			pair[1].OnPointerClick(Pointer());
			pair[1].OnPointerClick(Pointer());
			Assert.Equal(level + 1f, stars.Value);
			Assert.True(nono.GetBool("win"));
			Host.Run(0.6f);
		}
	}

	[Fact]
	public void MG7LinesLightInOrderWrongPathOrReleaseRestartsAndLastLineScores()
	{
		Animator nono = Nono();
		StarsManager stars = Stars();
		GameObject root = Make("MG7"), controllerObject = Make("Controller", root);
		Animator eel = Make<Animator>("Eel", root), lamp = Make<Animator>("Lamp", root);
		// Each level holds lines "1" and "2" with colliders and starts inactive.
		for (int level = 1; level <= 4; level++)
		{
			GameObject levelObject = Make("LV" + level, controllerObject);
			levelObject.SetActive(false);
			for (int line = 1; line <= 2; line++) Make<SpriteRenderer>(line.ToString(), levelObject).gameObject.AddComponent<BoxCollider2D>();
			levelObject.AddComponent<MG7Level>();
		}
		controllerObject.AddComponent<MG7Controller>();
		Host.Run(4.1f);
		Transform lv1 = controllerObject.transform.Find("LV1");
		MG7Level level1 = lv1.GetComponent<MG7Level>();
		Assert.True(lv1.gameObject.activeSelf);
		SpriteRenderer[] lines = lv1.GetComponentsInChildren<SpriteRenderer>();
		level1.OnDrag(Pointer(lines[1].gameObject));
		Assert.False(lines[1].enabled);
		level1.OnDrag(Pointer(lines[0].gameObject));
		Assert.True(lines[0].enabled && eel.GetBool("tapped"));
		level1.OnDrag(Pointer());
		Assert.False(lines[0].enabled || eel.GetBool("tapped"));
		level1.OnDrag(Pointer(lines[0].gameObject));
		Host.ReleaseMouse();
		Host.Frame();
		Assert.False(lines[0].enabled);

		// Lines dragged in order light the lamp, win and give a star; 4.1 s later LV2 replaces
		// LV1.
		level1.OnDrag(Pointer(lines[0].gameObject));
		level1.OnDrag(Pointer(lines[1].gameObject));
		Assert.True(lamp.GetBool("on") && nono.GetBool("win"));
		Assert.Equal(1f, stars.Value);
		Host.Run(4.1f);
		Assert.True(controllerObject.transform.Find("LV2").gameObject.activeSelf && !lv1.gameObject.activeSelf);
	}
}
