/*
 * Holds an avatar's URL and, once SetTexture is called, its texture and a sprite covering the
 * whole texture with a centred pivot. fetchDoneEvent fires only at that moment, so callers
 * attaching later should check isDone.
 */
using System;
using UnityEngine;

public class PlayerAvatar {
    public bool isDone;
    public string url;
    public Texture2D texture;
    public Sprite sprite;
    public Action<PlayerAvatar> fetchDoneEvent;

    public PlayerAvatar(string url) {
        this.url = url;
        isDone = false;
    }

    public void SetTexture(Texture2D texture) {
        this.texture = texture;
        this.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        isDone = true;
        if (fetchDoneEvent != null) {
            fetchDoneEvent(this);
        }
    }
}
