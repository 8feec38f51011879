using UnityEngine;

/// <summary>
/// On the UI root; keeps the stack of panels the remote drives and spawns the small UI effects.
/// </summary>
public class UIControl : MonoBehaviour
{
    private static UIControl _instance;
    public static bool CanResponseKeyControlUITV = true;

    public static UIControl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void AddPanelUITV(GameObject panel, TVBtn choose = null)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void ClosePanelUITV(GameObject panel)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void InitHerat(Transform parent, Vector3 from, Vector3 to)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void InitLevelUp(Transform parent, Vector3 pos)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void InitAddFavor(Transform parent, Vector3 pos, string text)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Despawn(Transform t)
    {
        throw new System.NotImplementedException("issue C");
    }
}
