using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the UI root; keeps the stack of panels the remote drives and spawns the small UI effects.
/// </summary>
public class UIControl : MonoBehaviour
{
    private static UIControl _instance;
    public static bool CanResponseKeyControlUITV = true;
    // The open panels; the last one is on top and gets the remote's keys.
    public List<GameObject> panelList = new List<GameObject>();

    public static UIControl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        NoticePanel.GetInstance().ShowNoticeList();
        if (!CanResponseKeyControlUITV || panelList.Count == 0)
        {
            return;
        }
        ControlUITV control = GetControlUITV(panelList[panelList.Count - 1]);
        if (control == null)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            control.OnKey(ControlUITV.enterKey.Up);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            control.OnKey(ControlUITV.enterKey.Down);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            control.OnKey(ControlUITV.enterKey.Left);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            control.OnKey(ControlUITV.enterKey.Right);
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            control.OnKey(ControlUITV.enterKey.Enter);
        }
    }

    /// <summary>
    /// The panel's own ControlUITV, else the first one below it on a shown node.
    /// </summary>
    private ControlUITV GetControlUITV(GameObject panel)
    {
        ControlUITV control = panel.GetComponent<ControlUITV>();
        if (control != null)
        {
            return control;
        }
        foreach (Transform child in panel.transform)
        {
            if (child.gameObject.activeSelf)
            {
                control = GetControlUITV(child.gameObject);
                if (control != null)
                {
                    return control;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The panel goes on top of the stack; choose, when given, gets the focus.
    /// </summary>
    public void AddPanelUITV(GameObject panel, TVBtn choose = null)
    {
        panelList.Remove(panel);
        panelList.Add(panel);
        if (choose != null)
        {
            GetControlUITV(panel).ChangeChooseBtn(choose);
        }
    }

    public void ClosePanelUITV(GameObject panel)
    {
        panelList.Remove(panel);
    }

    /// <summary>
    /// A heart that flies from one point to the other in a second and then goes away.
    /// </summary>
    public void InitHerat(Transform parent, Vector3 from, Vector3 to)
    {
        StartCoroutine(Fly(InitEffect("Heart", parent, from, 1f).transform, from, to, 1f));
    }

    public void InitLevelUp(Transform parent, Vector3 pos)
    {
        InitEffect("LevelUp", parent, pos, 2f);
    }

    public void InitAddFavor(Transform parent, Vector3 pos, string text)
    {
        InitEffect("AddFavor", parent, pos, 2f).transform.FindChild("Label").GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// The effect's view at pos under parent; its WaitDespawn despawns it after time.
    /// </summary>
    private GameObject InitEffect(string name, Transform parent, Vector3 pos, float time)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/Effect/" + name) as GameObject, parent) as GameObject;
        go.transform.position = pos;
        go.GetComponent<WaitDespawn>().time = time;
        return go;
    }

    IEnumerator Fly(Transform t, Vector3 from, Vector3 to, float time)
    {
        float k = 0;
        while (t && k < 1)
        {
            k = System.Math.Min(k + Time.deltaTime / time, 1f);
            t.position = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
            yield return null;
        }
    }

    public void Despawn(Transform t)
    {
        Destroy(t.gameObject);
    }
}
