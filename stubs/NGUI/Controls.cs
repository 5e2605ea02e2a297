// A stand-in for the NGUI library: UIButton (onClick run by UICamera's click) and UISlider.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get { return enabled; }
    }
}

public class UISlider : MonoBehaviour
{
    public float value = 1f;
}
