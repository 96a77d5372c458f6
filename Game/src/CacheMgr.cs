/*
 * Serves ball sprites from a SpriteCollection in Resources and a path-keyed cache of loaded icons;
 * InitSprite must be called before GetBallSprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CacheMgr : SingleClass<CacheMgr>
{
    private SpriteCollection ballIcons;
    private Dictionary<string, UnityEngine.Object> iconCache = new Dictionary<string, UnityEngine.Object>();

    public void InitSprite()
    {
        ballIcons = Resources.Load("BallTextures/BallIcons") as SpriteCollection;
    }

    public Sprite GetBallSprite(string ballName)
    {
        return ballIcons.GetSpriteByName(ballName);
    }

    public void AddIcon(string path, UnityEngine.Object obj)
    {
        // Null or empty paths are ignored; adding an existing path replaces its object.
        if (!string.IsNullOrEmpty(path))
        {
            iconCache[path] = obj;
        }
    }

    public UnityEngine.Object GetIcon(string path)
    {
        // An uncached path returns null.
        if(!iconCache.ContainsKey(path))
        {
            return null;
        }

        return iconCache[path];
    }
}
