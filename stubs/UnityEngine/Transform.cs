// Stand-in for Unity's Transform and RectTransform: the hierarchy, positions, scale and rotation about z.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentRef;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentRef; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		private Vector3 lossyScale
		{
			get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
		}

		/// <summary>
		/// World position here ignores the parent's rotation, unlike Unity, which rotates the local
		/// offset by it.
		/// </summary>
		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.position + Vector3.Scale(localPosition, parentRef.lossyScale); }
			set
			{
				if (parentRef == null) localPosition = value;
				else
				{
					Vector3 offset = value - parentRef.position, scale = parentRef.lossyScale;
					localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		public Quaternion rotation
		{
			get { return parentRef == null ? localRotation : Quaternion.Euler(0, 0, parentRef.rotation.eulerAngles.z + localRotation.eulerAngles.z); }
			set { localRotation = Quaternion.Euler(0, 0, value.eulerAngles.z - (parentRef == null ? 0 : parentRef.rotation.eulerAngles.z)); }
		}

		/// <summary>
		/// Unlike Unity, worldPositionStays keeps position and rotation here but not the world
		/// scale.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentRef?.children.Remove(this);
			parentRef = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
			if (wasActive != gameObject.activeInHierarchy) gameObject.Propagate(!wasActive);
		}

		/// <summary>
		/// Only direct children are matched here, by exact name; Unity also takes a slash-separated
		/// path.
		/// </summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(child => child.name == name);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetAsFirstSibling()
		{
			parentRef.children.Remove(this);
			parentRef.children.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			parentRef.children.Remove(this);
			parentRef.children.Add(this);
		}

		// Walks the children by index, as Unity does, so a child moved away during the loop shifts
		// the ones after it.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
