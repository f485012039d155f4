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

	protected static PointerEventData Pointer(GameObject hit = null, Vector2 position = default(Vector2))
	{
		return new PointerEventData { position = position, pointerCurrentRaycast = new RaycastResult { gameObject = hit } };
	}
}
