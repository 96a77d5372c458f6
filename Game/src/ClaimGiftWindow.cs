using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PVPSdk;
using PVPSdk.PVP;

/// <summary>
/// Opens the friend selector for asking friends for gifts, leaving out friends already asked.
/// </summary>
public class ClaimGiftWindow : MonoBehaviour
{
    public FriendSelector selector;
    public FriendNotice notice;

    public void Initialize()
    {
        GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void ClaimGift()
    {
        SocialManager mgr = FrontEndUserData.socialManager;

        // A copy, so RemoveAll leaves the friend system's own list alone.
        List<SocialFriend> friendList = new List<SocialFriend>(FriendSystem.instance.friendList);
        friendList.RemoveAll(x => !mgr.CanRequestGiftFromPlayer(x.playerId));
        // Friends asked today count against the daily number of requests.
        int asked = FriendSystem.instance.friendList.Count - friendList.Count;
        int left = RuntimeGameConfigs.instance.constant.GetConstantIntValue("RequestChance") - asked;
        if (left <= 0)
        {
            friendList.Clear();
        }
        selector.Initialize(friendList, left, selectorFinish);
        selector.SetClaimGiftText();
        Close();
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    void selectorFinish(List<SocialFriend> selection)
    {
        FrontEndUserData.socialManager.ClaimGift(selection, claimGiftSuccess);
    }

    void claimGiftSuccess()
    {
        if (notice != null)
        {
            notice.SendSuccess();
        }
    }
}
