/*
 * Shows a player avatar fetched through AvatarManager. The sprite is applied at once if already
 * fetched, or when the fetch-done event fires.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PlayerAvatarDisplay : MonoBehaviour
{
	private PlayerAvatar avatarObject;
	
	public void Initialize(string url)
	{
		// Drops the handler from any earlier avatar so its late fetch cannot overwrite the new
		// one.
		if (this.avatarObject != null)
		{
			this.avatarObject.fetchDoneEvent -= applySprite;	
		}
		
		this.avatarObject = AvatarManager.instance.GetAvatar(url);
		this.avatarObject.fetchDoneEvent += applySprite;
		// An avatar that is already fetched will not raise the event again, so its sprite is
		// applied directly.
		if (this.avatarObject.isDone)
		{
			applySprite(this.avatarObject);
		}
	}

	private void applySprite(PlayerAvatar avatarObject)
	{
		GetComponent<Image>().sprite = avatarObject.sprite;
	}

	private void OnDestroy()
	{
		if (this.avatarObject != null)
		{
			this.avatarObject.fetchDoneEvent -= applySprite;	
		}
	}
}
