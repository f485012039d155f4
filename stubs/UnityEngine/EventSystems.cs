// Stand-in for UnityEngine.EventSystems: the pointer and drag handlers. Picking the object under the
// pointer is the event system's part: a test fills PointerEventData and calls the handler.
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
