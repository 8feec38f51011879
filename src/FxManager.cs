using UnityEngine;

/// <summary>
/// Spawns and despawns the effects.
/// </summary>
public class FxManager
{
    private static FxManager _instance = new FxManager();

    public static FxManager GetInstance()
    {
        return _instance;
    }

    public void Despawn(Transform t)
    {
        throw new System.NotImplementedException("issue C");
    }
}
