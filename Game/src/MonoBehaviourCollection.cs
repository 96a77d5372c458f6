/*
 * Groups components so that a single write to enabled turns all of them on or off at once; the
 * property has no getter.
 */
using System.Collections.Generic;
using UnityEngine;
public class MonoBehaviourCollection
{
    private List<MonoBehaviour> content;
    public MonoBehaviourCollection()
    {
        content = new List<MonoBehaviour>();
    }
    public void Add(params MonoBehaviour[] contents)
    {
        content.AddRange(contents);
    }
    public bool enabled
    {
        set
        {
            foreach (MonoBehaviour m in content)
            {
                m.enabled = value;
            }
        }
    }
}
