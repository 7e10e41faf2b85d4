/*
 * Floating joystick: a press shows the joystick where the screen was touched, drags feed its axis
 * to the player as a ground direction, and release hides it. Close and Rest turn this input off
 * and on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMove : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IDragHandler 
{
    public static TouchMove Instance;
    public Joystick moveJoys;
    bool isDown;
    private void Awake()
    {
        // The latest instance is reachable statically.
        Instance = this;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        moveJoys.gameObject.SetActive(true);
        moveJoys.transform.parent.gameObject.SetActive(true);
        // The knob is centred before its base moves under the press point.
        moveJoys.transform.localPosition = Vector3.zero;
        moveJoys.transform.parent.position = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // isDown is set only by a press and cleared on release, so drags outside a press are
        // ignored.
        if (isDown)
        {
            moveJoys.OnDrag(eventData);
            Vector3 dir = Vector3.zero;
            dir.x = moveJoys.TouchedAxis.x;
            // The joystick's vertical axis maps to world z, so pushing up steers along +z.
            dir.z = moveJoys.TouchedAxis.y;
            dir.y = 0;
            GamePlay.Instance.Player.Move(dir);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        moveJoys.gameObject.SetActive(false);
        moveJoys.transform.parent.gameObject.SetActive(false);
        moveJoys.OnPointerUp(eventData);
    }
    public void Close()
    {
        this.enabled = false;
        moveJoys.Close();
    }
    public void Rest()
    {
        this.enabled = true;
    }
}
