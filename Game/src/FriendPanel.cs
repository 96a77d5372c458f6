/*
 * Drives the friends panel: a list page of friend rows, and a news page that stacks a daily
 * Facebook login gift, pending friend requests and received gifts into one row list. Both lists
 * are rebuilt from FrontEndUserData when the panel is enabled. They are rebuilt again whenever the
 * friend system raises its change events, which are subscribed only while the panel is enabled.
 * News rows report back through updateNewsNoticeDot, which keeps the notice dot in step with the
 * rows still showing. Closing plays a fade-out, and the panel is popped from the UI stack only
 * when FadeOutAnimationEnd runs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using PVPSdk;
using PVPSdk.PVP;


public class FriendPanel : MonoBehaviour
{
    public GameObject listPage;
    public GameObject newsPage;
    public Transform friendListNode;
    public Transform newFriendRequestNode;
    public GameObject friendListRowPrefab;
    public GameObject newFriendRequestRowPrefab;
    public GameObject noFriendTip;
    public GameObject noNewsTip;
    public SendGiftWindow sendGiftWindow;
    public ClaimGiftWindow claimGiftWindow;
    public InviteRewardWindow inviteRewardWindow;
    public GameObject giftWindowForList;
    public GameObject newsNoticeDot;

    #region toggles
    /// <summary>
    /// Acts only when isOn is true; a call with false leaves both pages as they are.
    /// </summary>
    public void ListToggled(bool isOn)
    {
        if (isOn)
        {
            listPage.SetActive(true);
            newsPage.SetActive(false);
        }
    }

    public void NewsToggled(bool isOn)
    {
        if (isOn)
        {
            listPage.SetActive(false);
            newsPage.SetActive(true);
        }
    }
    #endregion

    public void MakeGameRequest()
    {
        FrontEndUserData.socialManager.InvitePlayer();
    }

    public void GiftInListPage()
    {
        sendGiftWindow.Initialize();
    }

    public void GiftInNewsPage()
    {
        claimGiftWindow.Initialize();
    }

    public void OpenInviteRewardWindow()
    {
        inviteRewardWindow.Initialize();
    }

    /// <summary>
    /// Only starts the fade; the panel stays on the UI stack until FadeOutAnimationEnd pops it.
    /// </summary>
    public void ClosePanel()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    public void FadeOutAnimationEnd()
    {
        UIMgr.GetInstance().PopPanel();
    }

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    void OnEnable()
    {
        // Refreshes before subscribing so the panel shows current data even if no change event
        // arrives while it is open.
        updateFriendList();
        updateNewFriendRequestList();

        FrontEndUserData.friendSystem.friendListChangeNotify += updateFriendList;
        FrontEndUserData.friendSystem.friendRequestListChangeNotify += updateNewFriendRequestList;
    }

    void OnDisable()
    {
        // Pairs with the subscriptions in OnEnable; without it each re-enable would add another
        // handler and a hidden panel would keep rebuilding rows.
        FrontEndUserData.friendSystem.friendListChangeNotify -= updateFriendList;
        FrontEndUserData.friendSystem.friendRequestListChangeNotify -= updateNewFriendRequestList;
    }

    void updateFriendList()
    {
        List<SocialFriend> friendList = FrontEndUserData.friendSystem.friendList;
        ChildNumberArrangement numberArrangement = friendListNode.GetComponent<ChildNumberArrangement>();
        // The loop below reads children 0 to Count-1 by index, so it relies on ArrangeChildren
        // leaving at least that many children under the node.
        numberArrangement.ArrangeChildren(friendList.Count, friendListRowPrefab);

        for (int i = 0; i < friendList.Count; i++)
            friendListNode.GetChild(i).GetComponent<FriendRow>().Initialize(friendList[i]);

        noFriendTip.SetActive(friendList.Count == 0);
    }

    void updateNewFriendRequestList()
    {
        bool receiveLoginGift = FB.IsLoggedIn && FrontEndUserData.lastFacebookRewardTime != DateTime.Today;

        List<SocialStranger> friendRequestList = FrontEndUserData.friendSystem.friendRequestList;
        List<FacebookAppRequest.Request> giftList = FrontEndUserData.socialManager.gifts;

        ChildNumberArrangement numberArrangement = newFriendRequestNode.GetComponent<ChildNumberArrangement>();
        // Example: with the login gift due, two friend requests and one gift, totalCount is 4 and
        // the rows fill as index 0 login gift, 1 and 2 requests, 3 gift; childIndex carries that
        // position across the three blocks.
        int totalCount = friendRequestList.Count + giftList.Count;
        if (receiveLoginGift)
            totalCount += 1;

        // The empty tip and the notice dot come from the same count, so exactly one of them is on
        // after a rebuild.
        noNewsTip.SetActive(totalCount == 0);
        newsNoticeDot.SetActive(totalCount != 0);
        numberArrangement.ArrangeChildren(totalCount, newFriendRequestRowPrefab);


        int childIndex = 0;
        if (receiveLoginGift)
        {
            FriendNewsRow row = newFriendRequestNode.GetChild(childIndex).GetComponent<FriendNewsRow>();
            row.InitializeAsFacebookLoginGift();
            // Each row calls back when its action is done so the dot can be re-evaluated without a
            // full rebuild.
            row.SetActionDoneCallback(updateNewsNoticeDot);
            childIndex += 1;
        }
        
        for (int i = 0; i < friendRequestList.Count; i++)
        {
            FriendNewsRow row = newFriendRequestNode.GetChild(childIndex).GetComponent<FriendNewsRow>();
            row.InitializeAsFriendRequest(friendRequestList[i]);
            row.SetActionDoneCallback(updateNewsNoticeDot);

            childIndex += 1; 
        }
            

        for (int i = 0; i < giftList.Count; i++)
        {
            FriendNewsRow row = newFriendRequestNode.GetChild(childIndex).GetComponent<FriendNewsRow>();
            row.InitializeAsGift(giftList[i]);
            row.SetActionDoneCallback(updateNewsNoticeDot);

            childIndex += 1;
        }
    }

    /// <summary>
    /// The dot stays lit while any row under the news node is active in the hierarchy.
    /// activeInHierarchy is false for every row when the node or any parent is inactive, so a call
    /// made while the news page is hidden turns the dot off.
    /// </summary>
    void updateNewsNoticeDot()
    {
        bool hasNews = false;
        for (int i = 0; i < newFriendRequestNode.childCount; i++)
        {
            if (newFriendRequestNode.GetChild(i).gameObject.activeInHierarchy)
            {
                hasNews = true;
                break;
            }
        }

        newsNoticeDot.SetActive(hasNews);
    }
}
