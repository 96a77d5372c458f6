/*
 * Gift-sending window that hands off to FriendSelector. SendGift offers only friends not yet
 * gifted, capped at the gift count, then closes itself. The selection is sent through
 * SocialManager, and a notice shows on success.
 */
using System.Collections.Generic;
using UnityEngine;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine.UI;

public class SendGiftWindow : MonoBehaviour
{
    public FriendSelector selector;
    public Button sendButton;
    public FriendNotice notice;

    public void Initialize()
    {
        sendButton.interactable = FrontEndUserData.socialManager.canSendGift;
        GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void SendGift()
    {
        SocialManager mgr = FrontEndUserData.socialManager;

        // Copies the list so RemoveAll does not change the friend system's own list.
        List<SocialFriend> wholeFriendList = new List<SocialFriend>(FriendSystem.instance.friendList);
        wholeFriendList.RemoveAll(x => mgr.IsPlayerAlreadyGifted(x.playerId));
        // A giftNumber of zero or less lets the selector allow every listed friend.
        selector.Initialize(wholeFriendList, mgr.giftNumber, selectorFinish);
        selector.SetGiftText();
        Close();
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    void selectorFinish(List<SocialFriend> selection)
    {
        FrontEndUserData.socialManager.SendGift(selection, sendGiftSuccess);
    }

    void sendGiftSuccess()
    {
        notice.SendSuccess();
    }
}
