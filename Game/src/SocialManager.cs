/*
 * Manages the Facebook gifting and invitation flow and the invite-reward ladder, using a
 * SocialData record for daily limits and per-player history and a FacebookAppRequest for the
 * request inbox. Outgoing gifts, gift claims and invites go through FB.AppRequest. Each has its
 * own callback that writes to SocialData only when the dialog ends without error or cancellation.
 * Sending gifts and claiming gifts each keep their target list and success callback in fields
 * until that callback runs. When the user is logged in at construction, the inbox is pulled and
 * then tidied by handleRequests, which also starts the invitation success check.
 */
using System.Collections.Generic;
using System;
using PVPSdk;
using PVPSdk.PVP;
using Facebook.Unity;
using UnityTime=UnityEngine.Time;

public class SocialManager {
    SocialData data;
    FacebookAppRequest facebookAppRequest;

    List<SocialFriend> giftedPlayers;
    List<SocialFriend> claimedPlayers;

    Action sendGiftSuccessCallback;
    Action claimGiftSuccessCallback;

    InvitationSuccessChecker invitationSuccessChecker;

    /// <summary>
    /// Pulls the request inbox only when the user is already logged in. A user who logs in later
    /// gets no pull from this instance.
    /// </summary>
    public SocialManager(SocialData data) {
        this.data = data;
        facebookAppRequest = new FacebookAppRequest();
        invitationSuccessChecker = new InvitationSuccessChecker();

        if(FB.IsLoggedIn) {
            facebookAppRequest.PullAllRequests(handleRequests);
        }
    }

    public bool canSendGift {
        get {
            return data.todayGiftedTimes < data.dailyGiftTimes;
        }
    }

    public int giftNumber {
        get {
            return data.dailyGiftTimes - data.todayGiftedTimes;
        }
    }

    /// <summary>
    /// The invite ladder has one step per social config entry.
    /// </summary>
    public int maxInviteProgressNumber {
        get {
            return RuntimeGameConfigs.instance.social.configs.Length;
        }
    }

    /// <summary>
    /// Clamps the success count to the ladder length. For example, 7 successful invites with 5
    /// configs gives 5.
    /// </summary>
    public int invitedPlayerNumber {
        get {
            return data.inviteSuccessPlayerNumber > maxInviteProgressNumber ? maxInviteProgressNumber : data.inviteSuccessPlayerNumber;
        }
    }

    /// <summary>
    /// Each of these four views filters the current inbox by request type.
    /// </summary>
    public List<FacebookAppRequest.Request> gifts {
        get {
            return facebookAppRequest.FilterRequest(
                x => x.type == FacebookAppRequest.RequestType.GIFT
            );
        }
    }

    public List<FacebookAppRequest.Request> giftRequests {
        get {
            return facebookAppRequest.FilterRequest(
                x => x.type == FacebookAppRequest.RequestType.REQUEST_GIFT
            );
        }
    }

    public List<FacebookAppRequest.Request> invites {
        get {
            return facebookAppRequest.FilterRequest(
                x => x.type == FacebookAppRequest.RequestType.INVITE
            );
        }
    }

    public List<FacebookAppRequest.Request> confirmInvites {
        get {
            return facebookAppRequest.FilterRequest(
                x => x.type == FacebookAppRequest.RequestType.CONFIRM_INVITE
            );
        }
    }

    public bool IsPlayerAlreadyGifted(ulong playerID) {
        return data.giftedPlayerIDs.Contains(playerID);
    }

    public bool IsReceivedPlayerGift(ulong playerID) {
        return data.receivedGiftFromPlayerIDs.Contains(playerID);
    }

    public bool CanRequestGiftFromPlayer(ulong playerID) {
        return !data.requestedPlayerIDs.Contains(playerID);
    }

    /// <summary>
    /// Only one send can be pending at a time, because a second call before the callback overwrites
    /// the stored targets and success callback. The request data is "gift " followed by the local
    /// player ID.
    /// </summary>
    public void SendGift(List<SocialFriend> targetPlayers, System.Action successCallback = null) {
        sendGiftSuccessCallback = successCallback;
        var facebookUids = new List<string>();
        foreach(var x in targetPlayers) {
            facebookUids.Add(x.facebookUid);
        }
        giftedPlayers = targetPlayers;
        string giftMessage = RuntimeGameConfigs.instance.text.GetText(1971);
        FB.AppRequest(giftMessage, facebookUids, null, null, null, string.Format("gift {0}", PVPGlobal.localAppPlayer.playerId), "", sendGiftCallback);
    }

    GameMoney giftAmount {
        get {
            return new GameMoney(RuntimeGameConfigs.instance.constant.GetConstantIntValue("SendChips"), 0);
        }
    }

    /// <summary>
    /// Records the send only on success. An error or a cancel returns without logging players and
    /// without calling the success callback. One analytics event is sent per recipient.
    /// </summary>
    void sendGiftCallback(IAppRequestResult result) {
        if(!string.IsNullOrEmpty(result.Error)) {
            UnityEngine.Debug.Log("Send gift error " + result.Error);
            return;
        }
        if(result.Cancelled) {
            UnityEngine.Debug.Log("Send gift cancelled.");
            return;
        }

        var playerIDs = new List<ulong>();
        foreach(var x in giftedPlayers) {
            playerIDs.Add(x.playerId);
            GameAnalytics.instance.CustomEvent("Gift", new Dictionary<string, object>() { { "Action", "Send gift" } });
        }
        data.LogGiftedPlayers(playerIDs);

        if(sendGiftSuccessCallback != null) {
            sendGiftSuccessCallback();
        }
    }

    /// <summary>
    /// Adds the gift amount as currency and shows the popup, then removes the request from the
    /// inbox. The first entry of the request's data array is parsed with ulong.Parse and logged as
    /// the sender's player ID, so a non-numeric entry throws after the currency is already added.
    /// </summary>
    public void TakeGift(FacebookAppRequest.Request gift) {
        GameCurrency.GetInstance().AddCurrency(giftAmount);
        NotifyPopper.GetCurrency(giftAmount, null);
        facebookAppRequest.DeleteRequest(gift);

        var receivedGiftPlayerIDs = new List<ulong>();
        receivedGiftPlayerIDs.Add(ulong.Parse(gift.dataArray[0]));
        data.LogReceivedGiftPlayers(receivedGiftPlayerIDs);
    }

    /// <summary>
    /// Follows the same pattern as SendGift, but with a claim token and the claim callback's own
    /// fields.
    /// </summary>
    public void ClaimGift(List<SocialFriend> targetPlayers, System.Action successCallback = null) {
        claimGiftSuccessCallback = successCallback;
        var facebookUids = new List<string>();
        foreach(var x in targetPlayers) {
            facebookUids.Add(x.facebookUid);
        }
        claimedPlayers = targetPlayers;
        string claimMessage = RuntimeGameConfigs.instance.text.GetText(1970);
        FB.AppRequest(claimMessage, facebookUids, null, null, null, string.Format("claim {0}", PVPGlobal.localAppPlayer.playerId), "", claimGiftCallback);
    }

    /// <summary>
    /// On success, the targets are logged as requested players, which makes
    /// CanRequestGiftFromPlayer false for them.
    /// </summary>
    void claimGiftCallback(IAppRequestResult result) {
        if(!string.IsNullOrEmpty(result.Error)) {
            UnityEngine.Debug.Log("Claim gift error " + result.Error);
            return;
        }
        if(result.Cancelled) {
            UnityEngine.Debug.Log("Claim gift cancelled.");
            return;
        }

        var claimedFriendIDs = new List<ulong>();
        foreach(var x in claimedPlayers) {
            claimedFriendIDs.Add(x.playerId);
            GameAnalytics.instance.CustomEvent("Gift", new Dictionary<string, object>() { { "Gift", "Claim gift" } });
        }
        data.LogRequestedPlayers(claimedFriendIDs);

        if(claimGiftSuccessCallback != null) {
            claimGiftSuccessCallback();
        }
    }

    /// <summary>
    /// Adds the config's currency. When the config includes a cue, it also marks that cue bought
    /// and uploads the cue manager before logging the claim. The claimed state is not checked here,
    /// so callers use IsInviteRewardClaimed first.
    /// </summary>
    public void ClaimInviteReward(int rewardID) {
        SocialConfig config = RuntimeGameConfigs.instance.social.GetConfigByID(rewardID);
        NotifyPopper.GetCurrency(config.amount, null);
        GameCurrency.GetInstance().AddCurrency(config.amount);
        if (config.haveCue)
        {
            var cueConfig = RuntimeGameConfigs.instance.cue.GetConfig(config.prizeCue);
            var cm = FrontEndUserData.cueManager;
            cm.SetCueBought(cueConfig.id);
            cm.Upload();
            NotifyPopper.GetCue(cueConfig);
        }
        data.LogClaimInviteReward(rewardID);
    }

    public bool IsInviteRewardClaimed(int rewardID) {
        return data.IsInviteRewardClaimed(rewardID);
    }

    /// <summary>
    /// The app_non_users filter limits the dialog to friends who don't use the app. Players already
    /// in invitedPlayerFacebookIDs are passed as exclude IDs, so they are not offered again.
    /// </summary>
    public void InvitePlayer() {
        List<object> filters = new List<object>() { "app_non_users" };
        var customToken = string.Format("invite {0}", PVPGlobal.localAppPlayer.playerId);
        FB.AppRequest("Come play pool ball together!", null, filters, data.invitedPlayerFacebookIDs, null, customToken, "", inviteCallback);
    }

    /// <summary>
    /// Error and cancel are treated alike. On success, the recipient IDs from result.To are
    /// recorded.
    /// </summary>
    void inviteCallback(IAppRequestResult result) {
        if(!string.IsNullOrEmpty(result.Error) || result.Cancelled) {
            UnityEngine.Debug.Log("Invite cancelled or ended with error.");
            return;
        }
        UnityEngine.Debug.Log("Invite success.");
        data.LogSendedInvitation(result.To);
    }

    /// <summary>
    /// Runs after the inbox pull. It drops duplicate gifts and deletes incoming gift requests and
    /// invites, while confirm-invite requests are left in place. The checker is given the social
    /// data before it gets a friend list. The check runs once the friend system is ready, either
    /// immediately or through its initialization notification.
    /// </summary>
    void handleRequests() {
        removeDunplicateGiftRequests();
        deleteClaimRequests();
        invitationSuccessChecker.SetSocialData(data);
        deleteInviteRequests();

        if(!FriendSystem.instance.IsInitialized) {
            FriendSystem.instance.initializeFinishedNotify += pushFriendSystemDataIntoInviteSuccessChecker;
        }
        else {
            pushFriendSystemDataIntoInviteSuccessChecker();
        }
    }

    void pushFriendSystemDataIntoInviteSuccessChecker() {
        invitationSuccessChecker.SetFriendList(FriendSystem.instance.friendList);
        invitationSuccessChecker.DoCheck();
    }

    /// <summary>
    /// Keeps the first gift per sender key (the first data entry) and deletes the later ones. The
    /// deletions are collected during the scan and made only after it ends.
    /// </summary>
    void removeDunplicateGiftRequests() {
        var senders = new HashSet<string>();
        var shouldDelete = new List<FacebookAppRequest.Request>();
        foreach(var x in gifts) {
            UnityEngine.Debug.Log(x.ToString());
            if(!senders.Add(x.dataArray[0])) {
                shouldDelete.Add(x);
            }
        }
        foreach(var x in shouldDelete) {
            facebookAppRequest.DeleteRequest(x);
        }
    }

    void deleteClaimRequests() {
        foreach(var x in giftRequests) {
            facebookAppRequest.DeleteRequest(x);
        }
    }

    void deleteInviteRequests() {
        foreach(var x in invites) {
            facebookAppRequest.DeleteRequest(x);
        }
    }
}
