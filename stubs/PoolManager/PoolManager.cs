// Stand-in for PoolManager (PathologicalGames): named pools that reuse despawned copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {

	public static class PoolManager {

		static Dictionary<string, SpawnPool> pools;

		/// <summary>
		/// The live pools by name; each SpawnPool adds itself when it wakes.
		/// </summary>
		public static Dictionary<string, SpawnPool> Pools {
			get {
				if (pools == null) {
					pools = new Dictionary<string, SpawnPool>();
				}
				return pools;
			}
		}
	}

	public class SpawnPool : MonoBehaviour {

		/// <summary>
		/// The name the pool is found by; the GameObject's name when left empty.
		/// </summary>
		public string poolName;

		List<Transform> items = new List<Transform>();
		List<Transform> itemPrefabs = new List<Transform>();

		void Awake () {
			if (string.IsNullOrEmpty(poolName)) {
				poolName = gameObject.name;
			}
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy () {
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) {
				PoolManager.Pools.Remove(poolName);
			}
		}

		/// <summary>
		/// Reuses an inactive copy of the prefab or makes a new one, as a child of the pool, then
		/// activates it and sends it OnSpawned.
		/// </summary>
		public Transform Spawn (Transform prefab) {
			Transform item = null;
			for (int i = 0; i < items.Count; i++) {
				if (itemPrefabs[i] == prefab && items[i] != null && !items[i].gameObject.activeSelf) {
					item = items[i];
					break;
				}
			}
			if (item == null) {
				item = Instantiate(prefab);
				items.Add(item);
				itemPrefabs.Add(prefab);
			}
			item.parent = transform;
			item.gameObject.SetActive(true);
			item.gameObject.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
			return item;
		}

		/// <summary>
		/// Puts the instance back under the pool, deactivates it and sends it OnDespawned.
		/// </summary>
		public void Despawn (Transform instance) {
			instance.parent = transform;
			instance.gameObject.SetActive(false);
			instance.gameObject.SendMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
