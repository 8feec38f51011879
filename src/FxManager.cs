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

    /// <summary>
    /// The effect goes away.
    /// </summary>
    public void Despawn(Transform t)
    {
        Object.Destroy(t.gameObject);
    }
}
