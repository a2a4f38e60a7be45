// Stand-in for PathologicalGames PoolManager (PoolManager, SpawnPool), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>The live SpawnPools by poolName.</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>
    /// A pool of prefab instances kept under this object. Spawn reuses a despawned instance (re-activating it) or
    /// instantiates the prefab; Despawn deactivates the instance for reuse. The prefab for a name is the one given
    /// in prefabPaths (Resources paths, as the inspector's prefab list), else Resources.Load of the name itself.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public string[] prefabPaths;

        [NonSerialized] Dictionary<string, Transform> prefabs;
        [NonSerialized] List<Entry> instances;

        class Entry { public Transform prefab, instance; public bool spawned; }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(string prefabName)
        {
            Init();
            Transform prefab;
            if (!prefabs.TryGetValue(prefabName, out prefab))
            {
                string path = prefabName;
                if (prefabPaths != null)
                    foreach (var p in prefabPaths)
                        if (p.Substring(p.LastIndexOf('/') + 1) == prefabName) path = p;
                var go = Resources.Load<GameObject>(path);
                if (go == null)
                {
                    Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                    return null;
                }
                prefabs[prefabName] = prefab = go.transform;
            }
            return Spawn(prefab);
        }

        public Transform Spawn(Transform prefab)
        {
            Init();
            Entry entry = null;
            foreach (var e in instances)
                if (!e.spawned && e.prefab == prefab && e.instance != null) { entry = e; break; }
            if (entry == null)
            {
                int count = 0;
                foreach (var e in instances) if (e.prefab.name == prefab.name) count++;
                var inst = Instantiate(prefab.gameObject).transform;
                inst.name = prefab.name + (count + 1).ToString("000");
                inst.SetParent(transform, false);
                entry = new Entry { prefab = prefab, instance = inst };
                instances.Add(entry);
            }
            entry.spawned = true;
            entry.instance.gameObject.SetActive(true);
            entry.instance.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return entry.instance;
        }

        public void Despawn(Transform instance)
        {
            Entry entry = Find(instance);
            if (entry == null || !entry.spawned)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned here");
                return;
            }
            entry.spawned = false;
            instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
        }

        public bool IsSpawned(Transform instance)
        {
            var entry = Find(instance);
            return entry != null && entry.spawned;
        }

        Entry Find(Transform instance)
        {
            Init();
            foreach (var e in instances) if (e.instance == instance && instance != null) return e;
            return null;
        }

        void Init()
        {
            if (instances != null) return;
            instances = new List<Entry>();
            prefabs = new Dictionary<string, Transform>();
        }
    }
}
