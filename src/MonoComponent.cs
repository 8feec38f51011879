using System;
using UnityEngine;

/// <summary>
/// Put on a panel's view so that a panel, which is no MonoBehaviour, gets Unity's frame calls
/// (with the frame's delta time) and can run coroutines.
/// </summary>
public class MonoComponent : MonoBehaviour
{
    public Action<float> OnUpdate;
    public Action<float> OnFixedUpdate;

    void Update()
    {
        if (OnUpdate != null)
        {
            OnUpdate(Time.deltaTime);
        }
    }

    void FixedUpdate()
    {
        if (OnFixedUpdate != null)
        {
            OnFixedUpdate(Time.deltaTime);
        }
    }
}
