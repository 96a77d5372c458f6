/*
 * Posts to the player's Facebook feed through the Graph API, or opens the share-link dialog, and
 * rewards the player on success. ShareMessage and ShareLinkDirect first check the current access
 * token for publish_actions. When it is missing they request it with a publish login, and they go
 * on to the private posting method only if that login was neither cancelled nor failed. Every
 * successful path adds the current share reward to GameCurrency, calls GainReward(1) and raises
 * shareSuccess. Every failure raises shareFail with the error text or "Cancelled". Results arrive
 * later in SDK callbacks, so callers subscribe to the events before calling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FacebookShare : IShare
{
    /// <summary>
    /// Raised after the reward has been granted, and only when at least one handler is subscribed.
    /// </summary>
    public event Action shareSuccess;
    /// <summary>
    /// Carries the SDK error string, or "Cancelled" when the player dismissed the publish login.
    /// </summary>
    public event Action<String> shareFail;

    /// <summary>
    /// Scans the current token's granted permissions one by one; it reads
    /// AccessToken.CurrentAccessToken directly, so a logged-in session is required.
    /// </summary>
    private bool havePublishPermission
    {
        get
        {
            string publishActionPermissionName = "publish_actions";
            IEnumerable<string> permissions = AccessToken.CurrentAccessToken.Permissions;
            foreach (string permission in permissions)
            {
                if (publishActionPermissionName.Equals(permission))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public void ShareMessage(string message)
    {
        if (!havePublishPermission)
        {
            // request permission
            List<string> permissions = new List<string>();
            permissions.Add("publish_actions");
            // The callback runs later, so the post is sent only after the newly granted permission
            // is on the token.
            FB.LogInWithPublishPermissions(permissions, loginResult =>
            {
                if (!loginResult.Cancelled && string.IsNullOrEmpty(loginResult.Error))
                {
                    shareMessage(message);
                }
                else if (shareFail != null)
                {
                    shareFail(loginResult.Cancelled ? "Cancelled" : loginResult.Error);
                }
            });
        }
        else
        {
            shareMessage(message);
        }
    }

    public void ShareLink(string url, string imageURL = null, string title = null, string description = null)
    {
        // Uses the share dialog, which needs no publish permission. new Uri throws before any
        // dialog opens if url is null or malformed, and an empty imageURL becomes null so no
        // picture is sent.
        FB.ShareLink(new Uri(url), title, description, string.IsNullOrEmpty(imageURL) ? null : new Uri(imageURL), result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("Share success");
                IShareReward reward = ShareSystem.instance.shareRewardObject;
                // The amount is read before GainReward(1) is called, so the player is granted
                // whatever the reward reported at that moment.
                GameMoney cur = reward.GetCurrentReward();
                GameCurrency.GetInstance().AddCurrency(cur);
                reward.GainReward(1);
                if (shareSuccess != null)
                {
                    shareSuccess();
                }
            }
            else
            {
                Debug.Log("Share link fail with error " + result.Error);
                if (shareFail != null)
                {
                    shareFail(result.Error);
                }
            }
        });
    }

    public void ShareLinkDirect(string message, string url, string imageURL = null, string title = null, string description = null, string caption = null)
    {
        if (!havePublishPermission)
        {
            // request permission
            List<string> permissions = new List<string>();
            permissions.Add("publish_actions");
            FB.LogInWithPublishPermissions(permissions, loginResult =>
            {
                if (!loginResult.Cancelled && string.IsNullOrEmpty(loginResult.Error))
                {
                    shareLinkDirect(message, url, imageURL, title, description, caption);
                }
                else if (shareFail != null)
                {
                    shareFail(loginResult.Cancelled ? "Cancelled" : loginResult.Error);
                }
            });
        }
        else
        {
            shareLinkDirect(message, url, imageURL, title, description, caption);
        }
    }

    private void shareMessage(string message)
    {
        string url = "me/feed";
        Facebook.Unity.HttpMethod method = Facebook.Unity.HttpMethod.POST;
        Facebook.Unity.FacebookDelegate<IGraphResult> callback = result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("Share success");
                IShareReward reward = ShareSystem.instance.shareRewardObject;
                GameMoney cur = reward.GetCurrentReward();
                GameCurrency.GetInstance().AddCurrency(cur);
                reward.GainReward(1);
                if (shareSuccess != null)
                {
                    shareSuccess();
                }
            }
            else
            {
                Debug.Log("Share fail with error " + result.Error);
                if (shareFail != null)
                {
                    shareFail(result.Error);
                }
            }
        };

        // The text is sent as the message field of a POST to me/feed.
        Dictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("message", message);

        FB.API(url, method, callback, parameter);
    }

    private void shareLinkDirect(string message, string url, string imageURL, string title, string description, string caption)
    {
        // Optional fields are added only when non-empty, so the request carries just message and
        // link when the extras are omitted.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["message"] = message;
        parameters["link"] = url;
        if (!string.IsNullOrEmpty(imageURL))
        {
            parameters["picture"] = imageURL;
        }
        if (!string.IsNullOrEmpty(title))
        {
            parameters["name"] = title;
        }
        if (!string.IsNullOrEmpty(description))
        {
            parameters["description"] = description;
        }
        if (!string.IsNullOrEmpty(caption))
        {
            parameters["caption"] = caption;
        }

        FB.API("me/feed", HttpMethod.POST, result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("Share link success.");
                IShareReward reward = ShareSystem.instance.shareRewardObject;
                GameMoney cur = reward.GetCurrentReward();
                GameCurrency.GetInstance().AddCurrency(cur);
                reward.GainReward(1);
                if (shareSuccess != null)
                {
                    shareSuccess();
                }
            }
            else
            {
                Debug.Log("Share link fail with error " + result.Error);
                if (shareFail != null)
                {
                    shareFail(result.Error);
                }
            }
        }, parameters);
    }
}
