using System;
using UnityEngine;

/// <summary>
/// A button the TV remote can focus; its ControlUITV calls tvonchoose when it gets the focus and
/// tvonclick on Enter.
/// </summary>
public class TVBtn : MonoBehaviour
{
    public bool touchToOnClick = true;
    public bool isScrollViewBTN;
    public bool canEndToEnd = true;
    public Action<object> tvonchoose;
    public Action<object> tvonclick;
    public ControlUITV myControlUITV;
}
