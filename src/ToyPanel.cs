/*
 * Builds the toy panel's view under Common on the first GetInstance and, each time the panel is
 * shown, rewrites its toy count label.
 */
using UnityEngine;

/// <summary>
/// The toys owned.
/// </summary>
public class ToyPanel : PanelBase
{
    private static ToyPanel _instance = new ToyPanel();

    public static ToyPanel GetInstance()
    {
        if (_instance.transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
            _instance.transform = (GameObject.Instantiate(Resources.Load("Prefabs/UI/ToyPanel/ToyPanel"), perpath) as GameObject).transform;
        }
        return _instance;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        if (b)
        {
            ResetToys();
        }
    }

    public void ResetToys()
    {
        // DataManager's toy count over the number of toy saves, so 2 and 5 read 玩具 2/5.
        transform.FindChild("count").GetComponent<UILabel>().text = "玩具 " + DataManager.GetInstance().GetToyCount() + "/" + DataManager.GetInstance().catsavedata.toysave.Count;
    }
}
