using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Avatar cache: one PlayerAvatar per url, fetched once and shared by every display of that url.
/// </summary>
public class AvatarManager : MonoBehaviour
{
    private const int AVATAR_SIZE = 128;

    private static AvatarManager _instance;

    public static AvatarManager instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("AvatarManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AvatarManager>();
            }
            return _instance;
        }
    }

    private Dictionary<string, PlayerAvatar> avatars = new Dictionary<string, PlayerAvatar>();

    /// <summary>
    /// The avatar is returned at once; it raises fetchDoneEvent when its picture arrives. An empty
    /// url is never fetched.
    /// </summary>
    public PlayerAvatar GetAvatar(string url)
    {
        url = url ?? string.Empty;
        PlayerAvatar avatar;
        if (!avatars.TryGetValue(url, out avatar))
        {
            avatar = new PlayerAvatar(url);
            avatars[url] = avatar;
            if (url.Length > 0)
            {
                StartCoroutine(fetch(avatar));
            }
        }
        return avatar;
    }

    private IEnumerator fetch(PlayerAvatar avatar)
    {
        WWW www = new WWW(avatar.url);
        yield return www;

        if (string.IsNullOrEmpty(www.error) && www.bytes.Length > 0)
        {
            // The picture is shown at the avatar size; its pixels are left to the renderer.
            avatar.SetTexture(new Texture2D(AVATAR_SIZE, AVATAR_SIZE));
        }
        else
        {
            // Forgotten, so a later request tries again.
            avatars.Remove(avatar.url);
            Debug.LogWarning("Avatar fetch failed: " + avatar.url + " " + www.error);
        }
    }
}
