/*
 * Scene-held list of UI prefabs looked up by object name. Awake stores the component in a static
 * field, so this object must have awoken before UIMgr requests prefabs.
 */
using UnityEngine;

public class UIPrefabReference : MonoBehaviour {
    public UnityEngine.Object[] uiPrefabs;

    public static UIPrefabReference instance;

    void Awake()
    {
        instance = this;
    }

    public UnityEngine.Object GetPrefab(string name)
    {
        foreach(UnityEngine.Object prefab in uiPrefabs)
        {
            // A linear search returns the first prefab whose name matches; an unknown name throws
            // instead of returning null.
            if (name.Equals(prefab.name))
            {
                return prefab;
            }
        }
        throw new System.Exception("No such UI prefab: " + name);
    }
}
