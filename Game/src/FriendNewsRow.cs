using System;
using UnityEngine;
using UnityEngine.UI;
using PVPSdk;
using PVPSdk.PVP;

/// <summary>
/// One row of the friend news list: the daily Facebook login gift, a friend request (accept or
/// refuse) or a received gift. A row acts once; it then hides and tells the panel.
/// </summary>
public class FriendNewsRow : MonoBehaviour
{
    public Text message;
    public GameObject refuseButton;

    private enum Kind { FacebookLoginGift, FriendRequest, Gift }

    private Kind kind;
    private SocialStranger stranger;
    private FacebookAppRequest.Request gift;
    private Action actionDoneCallback;
    private bool done;

    public void InitializeAsFacebookLoginGift()
    {
        initialize(Kind.FacebookLoginGift, RuntimeGameConfigs.instance.text.GetText(1788));
    }

    public void InitializeAsFriendRequest(SocialStranger stranger)
    {
        this.stranger = stranger;
        initialize(Kind.FriendRequest, stranger.name);
    }

    public void InitializeAsGift(FacebookAppRequest.Request gift)
    {
        this.gift = gift;
        initialize(Kind.Gift, gift.message);
    }

    public void SetActionDoneCallback(Action callback)
    {
        actionDoneCallback = callback;
    }

    // Bound to the accept/claim button.
    public void Accept()
    {
        if (done) return;

        switch (kind)
        {
            case Kind.FacebookLoginGift:
                // Paid at most once a day: the reward time is stamped with today.
                if (FrontEndUserData.lastFacebookRewardTime != DateTime.Today)
                {
                    var reward = new GameMoney(RuntimeGameConfigs.instance.constant.GetConstantIntValue("SendChips"), 0);
                    GameCurrency.GetInstance().AddCurrency(reward);
                    NotifyPopper.GetCurrency(reward, RuntimeGameConfigs.instance.text.GetText(1788));
                    FrontEndUserData.lastFacebookRewardTime = DateTime.Today;
                }
                break;
            case Kind.FriendRequest:
                FriendSystem.instance.ReplyNewFriendRequest(stranger, true);
                break;
            case Kind.Gift:
                FrontEndUserData.socialManager.TakeGift(gift);
                break;
        }
        finish();
    }

    // Bound to the refuse button, shown for friend requests only.
    public void Refuse()
    {
        if (done || kind != Kind.FriendRequest) return;

        FriendSystem.instance.ReplyNewFriendRequest(stranger, false);
        finish();
    }

    private void initialize(Kind kind, string text)
    {
        this.kind = kind;
        done = false;
        gameObject.SetActive(true);
        if (message != null) message.text = text;
        if (refuseButton != null) refuseButton.SetActive(kind == Kind.FriendRequest);
    }

    private void finish()
    {
        done = true;
        gameObject.SetActive(false);
        if (actionDoneCallback != null)
        {
            actionDoneCallback();
        }
    }
}
