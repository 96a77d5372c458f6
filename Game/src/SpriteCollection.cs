using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named set of sprites kept as one asset; lookup by name is built lazily and cached.
/// </summary>
public class SpriteCollection : ScriptableObject
{
    public Sprite[] sprites;

    private Dictionary<string, Sprite> _dic;

    private Dictionary<string, Sprite> dic
    {
        get
        {
            if (_dic == null)
            {
                _dic = new Dictionary<string, Sprite>();
                foreach (Sprite sprite in sprites ?? new Sprite[0])
                {
                    if (sprite != null)
                    {
                        _dic[sprite.name] = sprite;
                    }
                }
            }
            return _dic;
        }
    }

    public bool HaveSprite(string name)
    {
        return name != null && dic.ContainsKey(name);
    }

    /// <summary>
    /// A missing name logs an error and returns null.
    /// </summary>
    public Sprite GetSpriteByName(string name)
    {
        if (!HaveSprite(name))
        {
            Debug.LogError("Sprite " + name + " is not in collection " + this.name);
            return null;
        }
        return dic[name];
    }

    public Sprite GetSpriteByIndex(int index)
    {
        return sprites[index];
    }
}
