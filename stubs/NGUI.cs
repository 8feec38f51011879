// Stand-in for the NGUI widget library (global namespace): widgets only hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    // Would size the widget to its sprite; there is no art here, so it changes nothing.
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public Color effectColor { get; set; }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
    public UIAtlas atlas { get; set; }
}

public class UISlider : MonoBehaviour
{
    public float value { get; set; }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; }
}

public class UIPanel : MonoBehaviour
{
    // Bottom-left, top-left, top-right, bottom-right. The stand-in panel does not clip, so its area is unbounded.
    public Vector3[] worldCorners
    {
        get
        {
            float n = float.NegativeInfinity, p = float.PositiveInfinity, z = transform.position.z;
            return new Vector3[] { new Vector3(n, n, z), new Vector3(n, p, z), new Vector3(p, p, z), new Vector3(p, n, z) };
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string text = "";

    // A new text (null counts as "") runs onChange.
    public string value
    {
        get { return text; }
        set
        {
            string v = value ?? "";
            if (v == text) return;
            text = v;
            EventDelegate.Execute(onChange);
        }
    }

    public bool isSelected { get; set; }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    EventDelegate(Callback callback) { this.callback = callback; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    // Reached through GameObject.SendMessage("OnClick").
    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Console.Out.WriteLine(string.Join(" ", objs)); }
}
