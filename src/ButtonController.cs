using UnityEngine.EventSystems;

/// <summary>
/// An on-screen button whose input value is 1 while pressed and 0 once released.
/// </summary>
public class ButtonController : BaseMonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public float inputValue { get; private set; }

    public void OnPointerDown(PointerEventData eventData) => inputValue = 1f;

    public void OnPointerUp(PointerEventData eventData) => inputValue = 0f;
}
