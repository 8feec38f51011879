using UnityEngine;

/// <summary>
/// A cat walking outside the house.
/// </summary>
public class CatOutside : MonoBehaviour
{
    public bool hasfeed;

    public void DestroyUI()
    {
        throw new System.NotImplementedException("issue D");
    }
}
