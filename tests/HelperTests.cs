/*
 * Exercises the game's small helper components one at a time: each test builds objects with the
 * Scene helpers Make, Nono and Pointer, calls handler methods directly or sets fields, then steps
 * time with Host.Frame and Host.Run and asserts on animator bools, audio sources, transforms and
 * event counters. Timed behaviour is checked on both sides of its threshold, for example at 0.9 s
 * and again after 1.1 s for a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : Scene
{
	[Fact]
	public void NonoTriggersDancesLaterAndIdleRaisesRandomizerChancesUntilRelease()
	{
		Animator nono = Nono();
		NonoController.instance.Win();
		NonoController.instance.Wrong();
		NonoController.instance.Dance();
		// Win and Wrong set their bools at once, while Dance only takes effect on a later frame,
		// so dance is still false here.
		Assert.True(nono.GetBool("win") && nono.GetBool("wrong") && !nono.GetBool("dance"));
		Host.Run(1);
		Assert.True(nono.GetBool("dance"));
		StateEnterRandomizer randomizer = nono.GetBehaviour<StateEnterRandomizer>();
		// After 60 s the last two chances have risen to 10, and releasing the mouse sets them all
		// back to 0 within one frame.
		Host.Run(60);
		Assert.Equal(new[] { 0, 0, 10, 10 }, randomizer.chances);
		Host.ReleaseMouse();
		Host.Frame();
		Assert.Equal(new[] { 0, 0, 0, 0 }, randomizer.chances);

		// With only index 3 given a chance and a 1 s delay, bool "3" is set only once the full
		// second has passed: 0.5 s is not enough, 1.0 s is.
		randomizer.chances = new[] { 0, 0, 0, 5 };
		randomizer.delay = 1;
		randomizer.OnStateEnter(nono, new AnimatorStateInfo(), 0);
		Host.Frame(0.5f);
		randomizer.OnStateUpdate(nono, new AnimatorStateInfo(), 0);
		Assert.False(nono.GetBool("3"));
		Host.Frame(0.5f);
		randomizer.OnStateUpdate(nono, new AnimatorStateInfo(), 0);
		Assert.True(nono.GetBool("3"));
	}

	[Fact]
	public void AnimationStateHelpersSetBoolPlayLoopAndDestroy()
	{
		Animator animator = Make<Animator>("Animated");
		AudioSource source = animator.gameObject.AddComponent<AudioSource>();
		AudioClip clip = new AudioClip("clip"), loop = new AudioClip("loop");
		new StateEnterBoolSetter { parameter = "open", setTo = true }.OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.True(animator.GetBool("open"));
		// A one-clip list leaves the random pick no choice, so lastPlayed must be that clip.
		new StateEnterRandomSound { audios = new System.Collections.Generic.List<AudioClip> { clip } }.OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.Equal(clip, source.lastPlayed);
		// While the AudioSource is disabled StateEnterSound plays nothing and lastPlayed stays the
		// earlier clip; once re-enabled the same call plays loop.
		source.enabled = false;
		new StateEnterSound { audio = loop }.OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.Equal(clip, source.lastPlayed);
		source.enabled = true;
		new StateEnterSound { audio = loop }.OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.Equal(loop, source.lastPlayed);

		StateLoopSound looping = new StateLoopSound { audio = loop };
		looping.OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.True(source.loop && source.isPlaying && source.clip == loop);
		looping.OnStateExit(animator, new AnimatorStateInfo(), 0);
		Assert.False(source.isPlaying);
		// The destroy takes effect after a frame, after which the destroyed GameObject converts to
		// false.
		new StateExitDestroy().OnStateExit(animator, new AnimatorStateInfo(), 0);
		Host.Frame();
		Assert.False(animator.gameObject);
	}

	[Fact]
	public void ScreenHelpersScaleCameraAnchorScrollLoopCreditsAndCleanParticles()
	{
		Camera camera = Make<Camera>("Camera");
		OrtoScaler scaler = camera.gameObject.AddComponent<OrtoScaler>();
		// At the default 960 by 640 screen the scaler gives size 3.2; at 800 by 600 it gives 3.6.
		Assert.Equal(3.2f, camera.orthographicSize, 3);
		Screen.width = 800;
		Screen.height = 600;
		// Disabling and re-enabling the scaler makes it recompute from the new screen size.
		scaler.enabled = false;
		scaler.enabled = true;
		Assert.Equal(3.6f, camera.orthographicSize, 3);
		// The screen goes back to 960 by 640 and the scaler stays disabled, so it cannot overwrite
		// the size 5 set below, which the anchoring relies on.
		Screen.width = 960;
		Screen.height = 640;
		scaler.enabled = false;

		camera.orthographicSize = 5;
		SpriteAnchorer anchored = Make<SpriteAnchorer>("Anchored");
		anchored.anchor = TextAnchor.UpperRight;
		anchored.offset = new Vector2(-1, -1);
		SpriteRenderer scrolled = Make<SpriteRenderer>("Scrolled");
		scrolled.gameObject.AddComponent<SpriteScroller>();
		CreditScrolling credits = Make("Credits", null, true).AddComponent<CreditScrolling>();
		credits.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1990);
		ParticleSystem particles = Make<ParticleSystem>("Particles");
		particles.duration = 0.5f;
		Make<ParticleSystem>("Child Particles", particles.gameObject).duration = 2;
		particles.gameObject.AddComponent<ParticleCleaner>();
		Host.Frame(0.05f);
		// Size 5 at aspect 1.5 shows 7.5 by 5 units from the centre, so the upper-right corner
		// (7.5, 5) plus the offset (-1, -1) gives (6.5, 4); the credits moved from 1990 to 1995 in
		// 0.05 s, 100 units per second.
		Assert.Equal(new Vector3(6.5f, 4), anchored.transform.localPosition);
		Assert.Equal(1995f, credits.GetComponent<RectTransform>().anchoredPosition.y, 3);
		Host.Frame(0.1f);
		// Another 0.1 s would have reached 2005, but the credits have wrapped back to -1000.
		Assert.Equal(-1000f, credits.GetComponent<RectTransform>().anchoredPosition.y);
		// 0.15 s has passed in all, so an offset of 0.075 is a speed of 0.5 per second.
		Assert.Equal(0.075f, scrolled.material.mainTextureOffset.y, 3);
		// The parent lasts 0.5 s but its child 2 s; the object still exists at about 1.15 s and is
		// gone by 2.15 s, so the cleaner waits for the child too.
		Host.Run(1);
		Assert.True(particles.gameObject);
		Host.Run(1);
		Assert.False(particles.gameObject);
	}

	[Fact]
	public void ClickHelpersSwapSpritesFireClicksCountDownAndDelayEvents()
	{
		Sprite normal = new Sprite("normal"), pressed = new Sprite("pressed");
		GameObject buttonObject = Make("Button");
		buttonObject.AddComponent<SpriteRenderer>().sprite = normal;
		SpriteButton button = buttonObject.AddComponent<SpriteButton>();
		button.clickedSprite = pressed;
		int clicks = 0, handled = 0, counted = 0, finished = 0, delayed = 0;
		button.onPointerClick.AddListener(() => clicks++);
		// Pointer down shows the clicked sprite; up and click bring back the original one.
		button.OnPointerDown(Pointer());
		Assert.Equal(pressed, buttonObject.GetComponent<SpriteRenderer>().sprite);
		button.OnPointerUp(Pointer());
		button.OnPointerClick(Pointer());
		Assert.Equal(normal, buttonObject.GetComponent<SpriteRenderer>().sprite);
		ClickHandler handler = Make<ClickHandler>("Handler");
		handler.OnClickHandler.AddListener(() => handled++);
		handler.OnPointerClick(Pointer());
		Assert.Equal((1, 1), (clicks, handled));

		PointerClickWithCounter counter = Make<PointerClickWithCounter>("Counter");
		counter.counter = 2;
		counter.delay = 1;
		counter.onClickEvent.AddListener(() => counted++);
		counter.onCounterFinish.AddListener(() => finished++);
		// A click and two DecreaseCounter calls fire neither event within the first 0.9 s of the 1
		// s delay; by 1.1 s a click fires each event once, with the counter at 0.
		counter.OnPointerClick(Pointer());
		counter.DecreaseCounter();
		counter.DecreaseCounter();
		Host.Run(0.9f);
		Assert.Equal((0, 0), (counted, finished));
		Host.Run(0.2f);
		counter.OnPointerClick(Pointer());
		Assert.Equal((1, 1), (counted, finished));

		// DelayedEvent is added while the object is inactive and then activated; onDelay fires
		// once between 0.9 s and 1.1 s later.
		GameObject delayedObject = Make("Delayed");
		delayedObject.SetActive(false);
		delayedObject.AddComponent<DelayedEvent>().onDelay.AddListener(() => delayed++);
		delayedObject.SetActive(true);
		Host.Run(0.9f);
		Assert.Equal(0, delayed);
		Host.Run(0.2f);
		Assert.Equal(1, delayed);
	}
}
