using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host on a fresh one, with a save folder of its own, and builds the objects
// that the scripts look up, as the scene would hold them.
public abstract class Scene : IDisposable
{
	protected Scene()
	{
		Host.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "nono-tests", Guid.NewGuid().ToString());
	}

	public void Dispose()
	{
		Host.Reset();
	}

	protected static GameObject Make(string name, GameObject parent = null, bool rect = false)
	{
		GameObject obj = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	protected static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// Nono with the idle randomizer that its animator holds.
	protected static Animator Nono()
	{
		Animator animator = Make<Animator>("Nono");
		animator.behaviours.Add(new StateEnterRandomizer { chances = new int[4] });
		animator.gameObject.AddComponent<NonoController>();
		return animator;
	}

	// The stars bar: "Full" 400 wide, four hidden trophies, a particle prefab and a sound.
	protected static StarsManager Stars()
	{
		GameObject trophies = Make("Trophies");
		for (int i = 0; i < 4; i++) Make("Trophy " + i, trophies).SetActive(false);
		GameObject stars = Make("Stars");
		Make("Full", stars, true).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 50);
		stars.AddComponent<AudioSource>();
		StarsManager manager = stars.AddComponent<StarsManager>();
		manager.particle = Make("Particle");
		return manager;
	}

	protected static PointerEventData Pointer(GameObject hit = null, Vector2 position = default(Vector2))
	{
		return new PointerEventData { position = position, pointerCurrentRaycast = new RaycastResult { gameObject = hit } };
	}
}
