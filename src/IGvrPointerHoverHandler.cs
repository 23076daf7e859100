/*
 * Event system handler that receives a pointer hover call with Unity pointer event data.
 */
using UnityEngine.EventSystems;

public interface IGvrPointerHoverHandler : IEventSystemHandler {
	void OnGvrPointerHover(PointerEventData eventData);
}
