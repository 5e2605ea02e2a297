/*
 * Turns a horizontal swipe on this widget into a ClickLeft or ClickRight message sent to target.
 * OnPress records the starting touch; OnDrag fires as soon as the touch passes the threshold, and
 * release fires if it has not yet. Each press sends at most one message.
 */
using UnityEngine;

public class UIDrag : MonoBehaviour {

    public GameObject target;
    bool isPress = false;
    Vector2 startPos;
    bool hasChouldMove = true;
    int touchID = -1;
    string leftEventName = "ClickLeft";
    string rightEventName = "ClickRight";

    void OnDrag(Vector2 delta)
    {
        if (isPress)
        {
            if (touchID == UICamera.currentTouchID)
            {
                // The threshold is 30 times the screen scale's x; with a factor of 1.5, moving
                // more than 45 pixels right sends ClickRight.
                if ((UICamera.GetTouch(touchID).pos.x - startPos.x) > 30f * MyGlobalDefine.GetScreenScaleRec().x)
                {
                    // RequireReceiver makes Unity log an error if target has no matching method.
                    target.SendMessage(rightEventName, SendMessageOptions.RequireReceiver);
                    isPress = false;
                }
                else if ((UICamera.GetTouch(touchID).pos.x - startPos.x) < -30f * MyGlobalDefine.GetScreenScaleRec().x)
                {
                    target.SendMessage(leftEventName, SendMessageOptions.RequireReceiver);
                    isPress = false;
                }
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Ignored while a press is being tracked, so a second touch cannot restart it.
            if (!isPress)
            {
                touchID = UICamera.currentTouchID;
                isPress = true;
                hasChouldMove = false;
                startPos = UICamera.GetTouch(touchID).pos;
            }
        }
        else
        {
            if (isPress)
            {
                // Only the touch that started the press can end it.
                if (touchID == UICamera.currentTouchID)
                {
                    if ((UICamera.GetTouch(touchID).pos.x - startPos.x) > 30f * MyGlobalDefine.GetScreenScaleRec().x)
                    {
                        target.SendMessage(rightEventName, SendMessageOptions.RequireReceiver);
                    }
                    else if ((UICamera.GetTouch(touchID).pos.x - startPos.x) < -30f * MyGlobalDefine.GetScreenScaleRec().x)
                    {
                        target.SendMessage(leftEventName, SendMessageOptions.RequireReceiver);
                    }
                    isPress = false;
                }
            }
        }
    }
}
