// Stand-in for PoolManager: pools by name; Spawn reuses a despawned instance of the prefab or
// clones the prefab, and activates it; Despawn deactivates an instance for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool
	{
		public List<Transform> prefabs = new List<Transform>();
		List<Transform> despawned = new List<Transform>();

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			var instance = despawned.Find(t => t.name == prefabName);
			if (instance != null)
				despawned.Remove(instance);
			else
				instance = Object.Instantiate(prefabs.Find(t => t.name == prefabName).gameObject).transform;
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
		}
	}
}
