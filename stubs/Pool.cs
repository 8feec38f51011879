// Stand-in for PoolManager's PathologicalGames.SpawnPool: copies of named prefabs that are reused once despawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        // Filled by the owner: prefab name -> prefab.
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<Transform, string> copies = new Dictionary<Transform, string>();
        readonly HashSet<Transform> spawned = new HashSet<Transform>();

        public Transform Spawn(string prefabName)
        {
            Transform t = null;
            foreach (KeyValuePair<Transform, string> kv in copies)
                if (kv.Value == prefabName && kv.Key && !spawned.Contains(kv.Key)) { t = kv.Key; break; }
            if (t == null)
            {
                t = ((GameObject)Instantiate(prefabs[prefabName].gameObject, transform)).transform;
                copies[t] = prefabName;
            }
            t.gameObject.SetActive(true);
            spawned.Add(t);
            return t;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance)) return;
            instance.gameObject.SetActive(false);
            instance.parent = transform;
        }

        public bool IsSpawned(Transform instance) { return spawned.Contains(instance); }
    }
}
