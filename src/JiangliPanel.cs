using UnityEngine;

/// <summary>
/// The rewards screen and its red points: the activity red point shows while promotion rewards wait.
/// </summary>
public class JiangliPanel : PanelBase
{
    private static JiangliPanel _instance = new JiangliPanel();
    public bool activityRedPoint;

    public static JiangliPanel GetInstance()
    {
        if (_instance.transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
            _instance.transform = (GameObject.Instantiate(Resources.Load("Prefabs/UI/JiangliPanel/JiangliPanel"), perpath) as GameObject).transform;
        }
        return _instance;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        if (b)
        {
            RefRedInfo();
        }
    }

    public void RefRedInfo()
    {
        transform.FindChild("activity/redpoint").gameObject.SetActive(activityRedPoint);
    }
}
