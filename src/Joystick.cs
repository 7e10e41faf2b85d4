using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The knob under the joystick's base: it follows the finger no further than radius, and
/// TouchedAxis is its offset over radius.
/// </summary>
public class Joystick : MonoBehaviour
{
    public float radius = 100;

    [HideInInspector]
    public Vector2 TouchedAxis;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - (Vector2)transform.parent.position;
        if (offset.magnitude > radius)
            offset = offset.normalized * radius;
        transform.localPosition = offset;
        TouchedAxis = offset / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localPosition = Vector3.zero;
        TouchedAxis = Vector2.zero;
    }

    public void Close()
    {
        OnPointerUp(null);
        transform.parent.gameObject.SetActive(false);
    }
}
