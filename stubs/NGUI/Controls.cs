// Stand-in for NGUI's button and slider; NGUI itself is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Sent when the object is tapped.</summary>
    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1;

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0 ? 0 : value > 1 ? 1 : value;
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
