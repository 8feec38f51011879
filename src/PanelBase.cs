using UnityEngine;

/// <summary>
/// Base of the singleton panels: the panel's view root and showing or hiding it.
/// </summary>
public class PanelBase : UnityEngine.Object
{
    public Transform transform;

    public virtual void Show(bool b)
    {
        transform.gameObject.SetActive(b);
    }
}
