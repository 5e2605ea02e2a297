// A stand-in for the NGUI library: UICamera, the event state, and the click hook that the host and tests use.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject pressed;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static List<UICamera> list = new List<UICamera>();
    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static RaycastHit lastHit;
    private static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

    public LayerMask eventReceiverMask = -1;

    public static Camera mainCamera => list.Count > 0 ? list[0].GetComponent<Camera>() : null;

    private void OnEnable() { list.Add(this); }

    private void OnDisable() { list.Remove(this); }

    // A finger that lands on a collider of the event mask (nearest first) presses that object, as NGUI
    // does: OnPress(true), OnDrag(delta) while it moves, OnPress(false) when it lifts. The first
    // enabled UI camera does this; widgets without a collider take only SimulateClick's taps.
    private void Update()
    {
        if (list.Count == 0 || list[0] != this || Input.touchCount == 0) return;
        Touch finger = Input.touches[0];
        MouseOrTouch touch = GetTouch(finger.fingerId);
        Vector2 delta = finger.position - touch.pos;
        touch.pos = finger.position;
        if (finger.phase == TouchPhase.Began)
        {
            touch.pressed = Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(finger.position), out RaycastHit hit, float.PositiveInfinity, eventReceiverMask.value) ? hit.collider.gameObject : null;
            lastHit = hit;
        }
        GameObject pressed = touch.pressed;
        if (pressed == null) return;
        current = this;
        currentCamera = GetComponent<Camera>();
        currentTouchID = finger.fingerId;
        currentTouch = touch;
        if (finger.phase == TouchPhase.Began) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        else if (finger.phase == TouchPhase.Moved) pressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        else
        {
            touch.pressed = null;
            pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        }
        current = null;
        currentTouch = null;
        currentTouchID = -100;
    }

    public static MouseOrTouch GetTouch(int id)
    {
        if (!touches.TryGetValue(id, out MouseOrTouch touch)) touches[id] = touch = new MouseOrTouch();
        return touch;
    }

    // This game's addition: whether the UI holds that finger (it pressed an object of the event
    // mask, or SimulateClick is delivering a tap).
    public static bool UseTouch(int fingerId)
    {
        return touches.TryGetValue(fingerId, out MouseOrTouch touch) && touch.pressed != null;
    }

    // Test hook: a tap on go as NGUI delivers it: OnPress(true), OnPress(false), OnClick to its
    // components, then its UIButton's onClick when the button is enabled. Nothing is delivered
    // when every UI camera's event mask leaves out go's layer.
    public static void SimulateClick(GameObject go)
    {
        UICamera cam = null;
        foreach (UICamera c in list)
        {
            if (c.enabled && (c.eventReceiverMask.value & (1 << go.layer)) != 0) { cam = c; break; }
        }
        if (cam == null && list.Count > 0) return;
        current = cam;
        currentCamera = cam != null ? cam.GetComponent<Camera>() : Camera.main;
        currentTouchID = 0;
        currentTouch = GetTouch(0);
        currentTouch.pos = currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
        currentTouch.pressed = go;
        currentTouch.clickNotification = ClickNotification.Always;
        try
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (currentTouch.clickNotification != ClickNotification.None)
            {
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                UIButton button = go.GetComponent<UIButton>();
                if (button != null && button.isEnabled) EventDelegate.Execute(button.onClick);
            }
        }
        finally
        {
            currentTouch.pressed = null;
            current = null;
            currentTouch = null;
            currentTouchID = -100;
        }
    }
}
