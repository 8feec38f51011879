/*
 * Runs a single shared hub panel under UIControl's Common node. Its stone button initialises
 * StonePanel, refreshes that panel's cat list, shows it with the cat chooser visible and pushes it
 * onto the TV-control stack. Its close button hides the hub.
 */
using TVGDefine;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : PanelBase
{
    private bool isInit ;
    private static GamePanel _instance = new GamePanel();

    public GamePanel()
    {
        
    }

    public static GamePanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GamePanel();
        }
        return _instance;
    }

    /// <summary>
    /// Runs only once; it builds the panel if it has no transform, destroying any leftover clone
    /// first, then wires both buttons to OnClick.
    /// </summary>
    public void Init() {

        if (isInit)
        {
            return;
        }
        else
        {
            isInit = true;
        }
        if (transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
            if (perpath.FindChild("GamePanel(Clone)"))
                GameObject.Destroy(perpath.FindChild("GamePanel(Clone)").gameObject);
            GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/GamePanel/GamePanel"), perpath) as GameObject;
            // The panel sits at z −1033, which orders it in depth among its siblings under Common.
            go.transform.localPosition = new Vector3(0,0,-3120 + 2087);
            go.transform.localScale = new Vector3(1,1,1);
            transform = go.transform;
        }

        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("StoneBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    public void OnClick(GameObject obj)
    {
        if (obj.name == "StoneBtn")
        {
            StonePanel.GetInstance().Init();
            StonePanel.GetInstance().ResetCats();
            StonePanel.GetInstance().Show(true);
            StonePanel.GetInstance().showChooseCat(true);
            UIControl.GetInstance().AddPanelUITV(StonePanel.GetInstance().transform.gameObject);
        }
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        }
    }
}
