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
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;
    private static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

    public LayerMask eventReceiverMask = -1;

    public static Camera mainCamera => list.Count > 0 ? list[0].GetComponent<Camera>() : null;

    private void OnEnable() { list.Add(this); }

    private void OnDisable() { list.Remove(this); }

    public static MouseOrTouch GetTouch(int id)
    {
        if (!touches.TryGetValue(id, out MouseOrTouch touch)) touches[id] = touch = new MouseOrTouch();
        return touch;
    }

    // This game's addition: whether the UI holds that finger. UI input comes only through
    // SimulateClick, so a finger on the screen is the UI's only while a click is delivered.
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
        hoveredObject = go;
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
            hoveredObject = null;
        }
    }
}
