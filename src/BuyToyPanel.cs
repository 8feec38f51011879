using UnityEngine;

/// <summary>
/// The toy shop: the toys on offer (account.randomToys) with their prices.
/// </summary>
public class BuyToyPanel : PanelBase
{
    private static BuyToyPanel _instance = new BuyToyPanel();

    public static BuyToyPanel GetInstance()
    {
        if (_instance.transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
            _instance.transform = (GameObject.Instantiate(Resources.Load("Prefabs/UI/BuyToyPanel/BuyToyPanel"), perpath) as GameObject).transform;
        }
        return _instance;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        if (b)
        {
            ResetToy(true);
        }
    }

    /// <summary>
    /// With b the offer is drawn again (a toy just gained leaves it); then the offer is shown.
    /// </summary>
    public void ResetToy(bool b)
    {
        Account account = DataManager.GetInstance().catsavedata.account;
        if (b)
        {
            account.randomToys = DataManager.GetInstance().RandomToys();
        }
        for (int i = 0; i < 3; i++)
        {
            Transform toy = transform.FindChild("toy" + i);
            toy.gameObject.SetActive(i < account.randomToys.Count);
            if (i < account.randomToys.Count)
            {
                toy.FindChild("price").GetComponent<UILabel>().text = account.randomToys[i].price.ToString();
            }
        }
    }
}
