using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses scene objects by prefab name: pooled objects are kept inactive under this object and
/// handed out again before new copies of the prefab are made.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;

	/// <summary>
	/// Every prefab that may be asked for by name.
	/// </summary>
	public GameObject[] objectPrefabs;

	private Dictionary<string, GameObject> _prefabs;
	private Dictionary<string, List<GameObject>> _pooled;
	private Transform myTransform;

	void Awake()
	{
		instance = this;
		myTransform = transform;
		_prefabs = new Dictionary<string, GameObject>();
		_pooled = new Dictionary<string, List<GameObject>>();
		foreach (GameObject prefab in objectPrefabs)
		{
			_prefabs[prefab.name] = prefab;
			_pooled[prefab.name] = new List<GameObject>();
		}
	}

	/// <summary>
	/// An active object of that prefab without a parent; a pooled one if there is one, otherwise a
	/// new copy unless onlyPooled.
	/// </summary>
	public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		List<GameObject> pooled = _pooled[objectType];
		if (pooled.Count > 0)
		{
			GameObject obj = pooled[pooled.Count - 1];
			pooled.RemoveAt(pooled.Count - 1);
			obj.transform.parent = null;
			obj.SetActive(true);
			return obj;
		}

		if (onlyPooled)
		{
			return null;
		}

		GameObject copy = (GameObject)Instantiate(_prefabs[objectType]);
		copy.name = objectType;
		copy.SetActive(true);
		return copy;
	}

	/// <summary>
	/// Takes the object back (its name is its prefab's).
	/// </summary>
	public void PoolObject(GameObject obj)
	{
		obj.SetActive(false);
		obj.transform.parent = myTransform;
		_pooled[obj.name].Add(obj);
	}
}
