// Stand-in for PathologicalGames' PoolManager and SpawnPool: PoolManager.Pools[name] gives the pool
// of that name (created on first use as a GameObject of that name, or the scene's SpawnPool on an
// object of that name); Spawn reuses a despawned clone of the prefab or instantiates a new one under
// the pool and activates it; Despawn deactivates an instance and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
				// A scene may hold the pool already (a SpawnPool on an object of that name).
				pool = null;
				foreach (SpawnPool p in Object.FindObjectsOfType<SpawnPool>())
					if (p.name == poolName) { pool = p; break; }
				if (pool == null) pool = new GameObject(poolName).AddComponent<SpawnPool>();
				pools[poolName] = pool;
				return pool;
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();
		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		/// <summary>An inactive clone of the prefab if one is waiting, else a new one; activated.</summary>
		public Transform Spawn(GameObject prefab)
		{
			despawned.RemoveAll(t => t == null);
			Transform inst = despawned.Find(t => prefabOf[t] == prefab);
			if (inst != null)
				despawned.Remove(inst);
			else
			{
				GameObject go = Object.Instantiate(prefab, transform);
				go.name = prefab.name + (prefabOf.Count + 1).ToString("000");
				inst = go.transform;
				prefabOf[inst] = prefab;
			}
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		/// <summary>Deactivates an instance of this pool and keeps it for the next Spawn.</summary>
		public void Despawn(Transform instance)
		{
			if (instance == null || !spawned.Remove(instance)) return;
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform t in spawned.ToArray()) Despawn(t);
			spawned.RemoveAll(t => t == null);
		}
	}
}
