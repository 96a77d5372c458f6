/*
 * Keeps the local player's friend list, pending friend requests and a queue of incoming
 * friend-battle challenges in step with PVP SDK callbacks. The constructor subscribes every
 * handler and asks for the friend list and the pending requests; the first friend-list reply marks
 * the system initialized. Incoming challenges are wrapped as FriendBattleRequest objects and
 * queued, with the head being the current one. Dispose detaches the handlers and disposes the
 * queued requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using PVPSdk;
using PVPSdk.PVP;

public class FriendSystem : IDisposable
{
    public event Action friendListChangeNotify;
    public event Action friendRequestListChangeNotify;
    public event Action<FriendBattleRequest> incomeFriendBattleRequestNotify;

    public Action initializeFinishedNotify;

    /// <summary>
    /// 用来存储当前游戏的好友列表。
    /// </summary>
    public List<SocialFriend> friendList;
    /// <summary>
    /// 用来存储当前游戏好友请求的列表。
    /// </summary>
    public List<SocialStranger> friendRequestList;
    /// <summary>
    /// The head is the current challenge; requests that have ended are dropped lazily when
    /// haveFriendBattleRequest is read.
    /// </summary>
    Queue<FriendBattleRequest> friendBattleRequests;
    /// <summary>
    /// Records the last time the local player challenged each friend and is used only by the
    /// one-minute cooldown.
    /// </summary>
    Dictionary<SocialFriend, DateTime> friendBattleRequestTimeLog;

    public FriendSystem ()
    {
        friendList = new List<SocialFriend>();
        friendRequestList = new List<SocialStranger> ();
        friendBattleRequests = new Queue<FriendBattleRequest> ();
        friendBattleRequestTimeLog = new Dictionary<SocialFriend, DateTime> ();

        //好友列表事件处理
        PVPGlobal.handlerRegister.socialGetFriendListHandler += getFriendListCallback;
        PVPGlobal.handlerRegister.socialAddFriendResponseHanlder += addFriendRequestCallback;
        PVPGlobal.handlerRegister.socialNewFriendNeedDeterminedBroadcastHandler += newFriendRequestListener;
        PVPGlobal.handlerRegister.socialAcceptFriendResponseHandler += replyNewFriendRequestCallback;
        PVPGlobal.handlerRegister.socialAcceptFriendBroadcastHandler += newFriendRequestRepliedCallback;

        PVPGlobal.handlerRegister.socialReceivedChallengeBroadcastHandler += receiveFriendBattleRequest;
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler += friendBattleConfirmed;

        // Stays false until getFriendListCallback handles the reply to the request sent next.
        IsInitialized = false;
        Social.OpGetFriendList ();
        Social.OpGetFriendNeedDetermined ();
    }

    public static FriendSystem instance
    {
        get { return FrontEndUserData.friendSystem; }
    }

    public bool haveNews
    {
        get
        {
            // Also true when Facebook is logged in and lastFacebookRewardTime is not today's date.
            return this.friendRequestList.Count != 0
                || FrontEndUserData.socialManager.gifts.Count != 0
                || FrontEndUserData.socialManager.giftRequests.Count != 0
                || (FB.IsLoggedIn && FrontEndUserData.lastFacebookRewardTime != DateTime.Today);
        }
    }

    public bool IsInitialized { get; private set; }

    public void Dispose ()
    {
        PVPGlobal.handlerRegister.socialGetFriendListHandler -= getFriendListCallback;
        PVPGlobal.handlerRegister.socialAddFriendResponseHanlder -= addFriendRequestCallback;
        PVPGlobal.handlerRegister.socialNewFriendNeedDeterminedBroadcastHandler -= newFriendRequestListener;
        PVPGlobal.handlerRegister.socialAcceptFriendResponseHandler -= replyNewFriendRequestCallback;
        PVPGlobal.handlerRegister.socialAcceptFriendBroadcastHandler -= newFriendRequestRepliedCallback;

        PVPGlobal.handlerRegister.socialReceivedChallengeBroadcastHandler -= receiveFriendBattleRequest;
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler -= friendBattleConfirmed;

        foreach (var request in friendBattleRequests)
            request.Dispose ();
    }

    public void AddFriend (SocialStranger targetPlayer)
    {
        AddFriend (targetPlayer.playerId);
    }

    public void AddFriend (ulong playerId)
    {
        Social.OpAddFriend (playerId);
    }

    public void ReplyNewFriendRequest (SocialStranger targetPlayer, bool acceptRequest)
    {
        UnityEngine.Debug.Log ("Reply new friend request. " + targetPlayer.playerId);
        Social.OpAcceptFriend (targetPlayer.playerId, acceptRequest);
    }

    public bool IsFriend (ulong playerId)
    {
        if (friendList == null)
            return false;

        // Matches by playerId, not by object identity.
        var target = friendList.Find (x => { return x.playerId == playerId; });
        return target != null;
    }

    public bool haveFriendBattleRequest
    {
        get
        {
            // This getter changes the queue: ended requests at the head are dequeued and disposed
            // until an active one is at the head or the queue is empty.
            while (friendBattleRequests.Count > 0 && !friendBattleRequests.Peek().active)
            {
                FriendBattleRequest request = friendBattleRequests.Dequeue();
                request.Dispose ();
            }
            return friendBattleRequests.Count > 0;
        }
    }

    public FriendBattleRequest currentFriendBattleRequest
    {
        get
        {
            if (haveFriendBattleRequest)
                return this.friendBattleRequests.Peek();
            // Callers must check haveFriendBattleRequest first, because reading this with no
            // active request throws.
            throw new Exception("Precondition: haveFriendBattleRequest");
        }
    }

    public void RequestFriendBattle (SocialFriend friend)
    {
        // Does not record the time; callers use LogFriendBattleRequest for the cooldown.
        Social.OpSubmitChallenge (1, friend.playerId);
    }

    public void LogFriendBattleRequest (SocialFriend friend)
    {
        // Overwrites any earlier time, which restarts the cooldown.
        this.friendBattleRequestTimeLog [friend] = DateTime.Now;
    }

    public bool CanRequestFriendBattle (SocialFriend friend)
    {
        // Allowed when the friend was never logged or more than one minute has passed on the local
        // clock; at exactly 60 seconds it is still refused. Keys use SocialFriend's own equality.
        return !this.friendBattleRequestTimeLog.ContainsKey (friend) ||
            DateTime.Now - this.friendBattleRequestTimeLog [friend] > TimeSpan.FromMinutes (1);
    }

    private void getFriendListCallback (int errorCode, List<SocialFriend> friendList)
    {
        UnityEngine.Debug.Log ("getFriendListCallback");
        // A failed fetch throws from the callback and leaves both the list and the initialization
        // state untouched.
        if (errorCode != 0)
            throw new Exception ("Get friend list operation fail with error code " + errorCode);

        // The reply replaces the whole list, so a null or empty reply leaves it empty.
        this.friendList.Clear ();
        if (friendList != null)
        {
            if (friendList.Count > 0)
                this.friendList.AddRange (friendList);
            else
                UnityEngine.Debug.Log ("Return friend list is empty.");
        }
        else
            UnityEngine.Debug.Log ("Return friend list is null.");

        if (friendListChangeNotify != null)
            friendListChangeNotify ();
        // initializeFinishedNotify fires only for the first reply; later replies only raise
        // friendListChangeNotify.
        if (!IsInitialized)
        {
            this.IsInitialized = true;
            if (initializeFinishedNotify != null)
                initializeFinishedNotify ();
        }
    }

    private void addFriendRequestCallback (int errorCode, ulong playerId)
    {
        if (errorCode != 0)
            throw new Exception ("Add friend request fail with error code " + errorCode);
        UnityEngine.Debug.Log ("addFriendRequestCallback");
    }

    private void newFriendRequestListener (int errorCode, bool isAll, List<SocialStranger> requests)
    {
        // As in the other SDK callbacks here, a non-zero error code throws instead of being passed
        // to listeners.
        if (errorCode != 0)
            throw new Exception ("Receive failure in new friend request broadcast listener with error code " + errorCode);

        UnityEngine.Debug.Log (string.Concat ("newFriendRequestListener. Local Player ID: ", PVPGlobal.localAppPlayer.playerId));
        if (requests != null)
        {
            foreach (var r in requests)
                UnityEngine.Debug.Log (r.playerId);
        }


        // A full snapshot replaces the request list; otherwise the received requests are appended.
        if (isAll)
            this.friendRequestList.Clear ();


        if (requests != null)
            this.friendRequestList.AddRange (requests);

        if (friendRequestListChangeNotify != null)
            friendRequestListChangeNotify ();
    }

    private void replyNewFriendRequestCallback (int errorCode, List<ulong> fromPlayerID, bool isFriend)
    {
        if (errorCode != 0)
            throw new Exception ("Reply new friend request fail with error code " + errorCode);

        UnityEngine.Debug.Log ("replyNewFriendRequestCallback");
        UnityEngine.Debug.Log ("Reply new friend request callback. " + isFriend);
        foreach (var p in fromPlayerID)
            UnityEngine.Debug.Log (p);
    }

    private void newFriendRequestRepliedCallback (int errorCode, ulong toPlayerId, bool isFriend)
    {
        if (errorCode != 0)
            throw new Exception ("New friend request reply callback fail with error code " + errorCode);
        UnityEngine.Debug.Log ("replyNewFriendRequestCallback");

        // Raises the change only when the other player accepted, and does not modify friendList
        // itself.
        if (isFriend && friendListChangeNotify != null)
            this.friendListChangeNotify ();
    }

    // 收到挑战广播。
    private void receiveFriendBattleRequest (int errorCode, PVPSdk.PVP.SocialChallengeInfo challengeInfo)
    {
        UnityEngine.Debug.Log ("Friend battle request broadcast. " + challengeInfo.key);

        if (errorCode != 0)
        {
            UnityEngine.Debug.LogWarning ("Receive friend battle request with error code: " + errorCode);
            return;
        }

        // Each challenge gets its own request, which subscribes its own broadcast handlers in its
        // constructor.
        FriendBattleRequest friendBattleRequest = new FriendBattleRequest (challengeInfo);
        this.friendBattleRequests.Enqueue (friendBattleRequest);

        UnityEngine.Debug.Log (this.friendBattleRequests.Count);
        // Notifies only when the new request is at the head once ended requests are dropped,
        // meaning no earlier challenge is still active. A queued request that later reaches the
        // head is not announced here.
        if (this.currentFriendBattleRequest == friendBattleRequest && this.incomeFriendBattleRequestNotify != null)
            incomeFriendBattleRequestNotify (friendBattleRequest);
    }


    private void friendBattleConfirmed (int errorCode, string key, string challengePlayerId)
    {
        // Reacts to any successful take-up-finished broadcast, whatever its key.
        if (errorCode == 0)
        {
            UnityEngine.Debug.Log ("Friend battle confirmed.");
            // Empties the queue before the fight starts, then starts the fight through FightMgr.
            this.cancelAllPendingFriendBattleRequest ();
            SingleClass<FightMgr>.GetInstance().BeginFriendsFight (false);
        }
    }

    private void cancelAllPendingFriendBattleRequest ()
    {
        while (friendBattleRequests.Count > 0)
        {
            var request = friendBattleRequests.Dequeue ();
            // Only active requests are canceled, which calls Social.OpCancelChallenge and fires
            // their cancelNotify. Every request is disposed so that its handlers are detached.
            if (request.active)
                request.Cancel ();
            request.Dispose ();
        }
    }
}
