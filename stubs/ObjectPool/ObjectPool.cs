// Stand-in for the object pooling script: idle inactive copies of a prefab are kept and handed out
// again by Spawn; Recycle gives a copy back to its prefab's pool (an object from no pool is destroyed).
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static readonly Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static void CreatePool<T>(T prefab, int count) where T : Component
	{
		List<GameObject> list = Idle(prefab.gameObject);
		while (list.Count < count)
		{
			GameObject copy = MakeCopy(prefab.gameObject);
			copy.SetActive(false);
			list.Add(copy);
		}
	}

	internal static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		List<GameObject> list = Idle(prefab.gameObject);
		GameObject obj = null;
		while (obj == null && list.Count > 0)
		{
			obj = list[0];
			list.RemoveAt(0);
		}
		if (obj == null)
			obj = MakeCopy(prefab.gameObject);
		obj.transform.position = position;
		obj.SetActive(true);
		return obj.GetComponent<T>();
	}

	internal static void Recycle(GameObject obj)
	{
		GameObject prefab;
		if (!prefabOf.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj);
			return;
		}
		obj.SetActive(false);
		List<GameObject> list = Idle(prefab);
		if (!list.Contains(obj))
			list.Add(obj);
	}

	static List<GameObject> Idle(GameObject prefab)
	{
		List<GameObject> list;
		if (!idle.TryGetValue(prefab, out list))
		{
			list = new List<GameObject>();
			idle[prefab] = list;
		}
		return list;
	}

	static GameObject MakeCopy(GameObject prefab)
	{
		GameObject copy = (GameObject)Object.Instantiate(prefab);
		prefabOf[copy] = prefab;
		return copy;
	}
}

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component
	{
		ObjectPool.CreatePool(prefab, 0);
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		return ObjectPool.Spawn(prefab, position);
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		if ((Object)obj != null)
			ObjectPool.Recycle(obj.gameObject);
	}
}
