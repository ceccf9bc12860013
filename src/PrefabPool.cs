using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab, reused once they are hidden.
/// </summary>
public class PrefabPool
{
	readonly GameObject prefab;
	readonly List<GameObject> objects = new List<GameObject>();

	public PrefabPool(GameObject prefab)
	{
		this.prefab = prefab;
	}

	public static PrefabPool[] CreatePoolArray(GameObject[] prefabs)
	{
		PrefabPool[] pools = new PrefabPool[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++) pools[i] = new PrefabPool(prefabs[i]);
		return pools;
	}

	/// <summary> An inactive copy shown again, or a new one. </summary>
	public GameObject GetObject()
	{
		foreach (GameObject o in objects)
		{
			if (o && !o.activeSelf)
			{
				o.SetActive(true);
				return o;
			}
		}

		GameObject copy = Object.Instantiate(prefab);
		objects.Add(copy);
		return copy;
	}
}
