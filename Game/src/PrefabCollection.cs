using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named set of prefabs kept as one asset; lookup by name is built lazily and cached.
/// </summary>
public class PrefabCollection : ScriptableObject
{
    public GameObject[] prefabs;

    private Dictionary<string, GameObject> _dic;

    /// <summary>
    /// A missing name logs an error and returns null.
    /// </summary>
    public GameObject GetPrefabByName(string name)
    {
        if (_dic == null)
        {
            _dic = new Dictionary<string, GameObject>();
            foreach (GameObject prefab in prefabs ?? new GameObject[0])
            {
                if (prefab != null)
                {
                    _dic[prefab.name] = prefab;
                }
            }
        }
        if (name == null || !_dic.ContainsKey(name))
        {
            Debug.LogError("Prefab " + name + " is not in collection " + this.name);
            return null;
        }
        return _dic[name];
    }
}
