using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The share offer under a celebration pop-up: one tap shares the message and picture on
/// Facebook, then the offer hides.
/// </summary>
public class FacebookSharePanel : MonoBehaviour
{
    private const string SHARE_URL = "https://play.google.com/store/apps/details?id=example.pool.ball.free";
    private const string SHARE_TITLE = "Pool Ball Master";

    private string message;
    private CustomEventTrigger shareEvent;
    private string imageUrl;

    public void Initialize(string message, CustomEventTrigger shareEvent, string imageUrl)
    {
        this.message = message;
        this.shareEvent = shareEvent;
        this.imageUrl = imageUrl;
        gameObject.SetActive(true);
    }

    // Bound to the share button.
    public void Share()
    {
        ShareSystem.instance.shareObject.ShareLink(SHARE_URL, imageUrl, SHARE_TITLE, message);
        if (shareEvent != null)
        {
            shareEvent.Trigger();
        }
        gameObject.SetActive(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
