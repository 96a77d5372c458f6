/*
 * Ensures a transform has at least the requested number of children by instantiating the prefab,
 * then keeps exactly that many active.
 */
using System;
using UnityEngine;

public class ChildNumberArrangement : MonoBehaviour
{
    public void ArrangeChildren(int number, GameObject prefab, Action<GameObject> instantiateCallback = null)
    {
        for (int i = transform.childCount; i < number; ++i)
        {
            GameObject go = GameObject.Instantiate(prefab);
            go.transform.SetParent(transform, false);
            if (instantiateCallback != null)
                instantiateCallback(go);
        }
        // Extra children are deactivated, never destroyed, so they stay for reuse.
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(i < number);
        }
    }
}
