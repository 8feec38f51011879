using UnityEngine;

/// <summary>
/// A cat walking outside the house, with the need it has now; a click on its need bubble opens
/// FeedPanel for that need.
/// </summary>
public class CatOutside : MonoBehaviour
{
    public bool hasfeed;
    public CatNeedType need;
    public CatInfo catinfo;

    public void Init(CatInfo ci)
    {
        catinfo = ci;
        Transform cat = OutSide.GetInstance().pool.Spawn("Cat0" + ci.id);
        cat.parent = transform;
        cat.localPosition = Vector3.zero;
        cat.FindChild("Skeleton").GetComponent<SkeletonAnimation>().state.SetAnimation(0, ci.tujiananim, true);
        transform.FindChild("need").GetComponent<UIEventListener>().onClick = OnClick;
        RandomNeed();
    }

    /// <summary>
    /// A new need of one of the three kinds; the bubble says one of its lines.
    /// </summary>
    public void RandomNeed()
    {
        hasfeed = false;
        need = (CatNeedType)Random.Range((int)CatNeedType.FOOD, (int)CatNeedType.SHOWER + 1);
        CatNeed cn = DataManager.GetInstance().GetCatNeed(need);
        transform.FindChild("need/Label").GetComponent<UILabel>().text = cn.talklist[Random.Range(0, cn.talklist.Count)];
    }

    private void OnClick(GameObject obj)
    {
        FeedPanel.GetInstance().Refresh(catinfo, need, this);
    }

    public void DestroyUI()
    {
        transform.FindChild("need").gameObject.SetActive(false);
    }
}
