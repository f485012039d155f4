// Stand-in for UnityEngine.EventSystems: the pointer and drag handlers, which a test calls with the PointerEventData it fills.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IDropHandler
	{
		void OnDrop(PointerEventData eventData);
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public Vector2 position;
		public GameObject pointerDrag;
		public RaycastResult pointerCurrentRaycast;
	}
}
