// Stand-in for Unity's built-in components: camera, renderers, 2D colliders, audio, animator and particles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// An orthographic camera centred on its position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public static Camera main
		{
			get { return Host.All<Camera>().FirstOrDefault(camera => camera.enabled && camera.gameObject.activeInHierarchy); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x * 2 - 1) * orthographicSize * aspect, centre.y + (position.y * 2 - 1) * orthographicSize, centre.z + position.z);
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		// Unity makes sprites from textures; here a test names one and gives its size.
		public Sprite(string name, float width = 1, float height = 1)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width, height));
		}
	}

	public class Material
	{
		private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Vector2 mainTextureOffset;

		public Vector2 GetTextureScale(string name)
		{
			return scales.TryGetValue(name, out Vector2 scale) ? scale : Vector2.one;
		}

		public void SetTextureScale(string name, Vector2 scale)
		{
			scales[name] = scale;
		}

		public Vector2 GetTextureOffset(string name)
		{
			return offsets.TryGetValue(name, out Vector2 offset) ? offset : new Vector2();
		}

		public void SetTextureOffset(string name, Vector2 offset)
		{
			offsets[name] = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool wasVisible;
		private Material instanceMaterial;

		public Material material
		{
			get { return instanceMaterial ?? (instanceMaterial = new Material()); }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		// Drawn, and inside the main camera's view.
		public bool isVisible
		{
			get
			{
				Camera camera = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || !camera) return false;
				Vector3 min = camera.ViewportToWorldPoint(Vector3.zero), max = camera.ViewportToWorldPoint(Vector3.one);
				Bounds b = bounds;
				return b.max.x >= min.x && b.min.x <= max.x && b.max.y >= min.y && b.min.y <= max.y;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				Vector3 size = sprite ? sprite.bounds.size : Vector3.zero, scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)));
			}
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;

		internal abstract bool Touches(Vector3 point, float radius);

		internal Vector3 Centre()
		{
			return transform.position + offset;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool Touches(Vector3 point, float radius)
		{
			Vector3 centre = Centre();
			float dx = Math.Max(Math.Abs(point.x - centre.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - centre.y) - size.y / 2, 0);
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Touches(Vector3 point, float circle)
		{
			Vector3 d = point - Centre();
			return d.x * d.x + d.y * d.y <= (radius + circle) * (radius + circle);
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius)
		{
			return Host.All<Collider2D>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.Touches(point, radius));
		}
	}

	// Nothing simulates physics: a test moves or turns what physics would.
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collision2D
	{
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	// No sound device: the source keeps what it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastPlayed;

		public void Play()
		{
			isPlaying = true;
			lastPlayed = clip;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			isPlaying = true;
			lastPlayed = oneShot;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// No state machine runs: the animator keeps its parameters, and the host calls the behaviours.
	public class Animator : Behaviour
	{
		private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public float speed = 1;
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out bool value) && value;
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			return behaviours.OfType<T>().FirstOrDefault();
		}
	}

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		private float startTime;

		internal override void Init()
		{
			startTime = Time.time;
		}

		// As Unity's IsAlive(): the systems below this one count too.
		public bool IsAlive()
		{
			return GetComponentsInChildren<ParticleSystem>().Any(p => Time.time - p.startTime < p.duration);
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
		public RenderMode renderMode;
	}
}
