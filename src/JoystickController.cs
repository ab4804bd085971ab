using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen stick: each axis is the pointer's offset from the centre over the radius, within
/// -1..1 while dragged, and 0 again once released.
/// </summary>
public class JoystickController : BaseMonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

    [SerializeField] float radius = 100f;

    public float xAxis { get; private set; }
    public float yAxis { get; private set; }

    public void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

    public void OnDrag(PointerEventData eventData) {
	Vector2 offset = Vector2.ClampMagnitude((eventData.position - (Vector2)transform.position) / radius, 1f);
	xAxis = offset.x;
	yAxis = offset.y;
    }

    public void OnPointerUp(PointerEventData eventData) {
	xAxis = 0f;
	yAxis = 0f;
    }
}
