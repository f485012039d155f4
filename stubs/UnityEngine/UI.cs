// Stand-in for UnityEngine.UI: the UI components the menus use, without drawing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class CanvasScaler : Behaviour
	{
	}

	public class GraphicRaycaster : Behaviour
	{
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text;

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}

	/// <summary>
	/// This Button has no pointer handler, so onClick fires only when invoked directly, unlike
	/// Unity's.
	/// </summary>
	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		private bool on;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		// Fires onValueChanged only when the value changes.
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		private float vertical;

		public float verticalNormalizedPosition
		{
			get { return vertical; }
			set { vertical = Mathf.Clamp(value, 0, 1); }
		}
	}
}
