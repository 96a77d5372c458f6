/*
 * Finds friends who were invited but not yet confirmed and reports them through
 * SocialData.LogInviteSuccess. SetFriendList and SetSocialData must both have been called, in
 * either order, before DoCheck does anything.
 */
using UnityEngine;
using PVPSdk.PVP;
using System.Collections.Generic;

public class InvitationSuccessChecker {
    private bool initializeStep1, initializeStep2;
    private List<SocialFriend> friendList;
    private SocialData socialData;

    public InvitationSuccessChecker() {
        initializeStep1 = initializeStep2 = false;
    }

    private bool ready { get { return initializeStep1 && initializeStep2; } }

    public void SetFriendList(List<SocialFriend> friendList) {
        initializeStep1 = true;
        this.friendList = friendList;
    }

    public void SetSocialData(SocialData socialData) {
        initializeStep2 = true;
        this.socialData = socialData;
    }

    public void DoCheck() {
        // Readiness only records that both setters ran, so null arguments still count as ready.
        if (!ready) { return; }
        List<string> confirmed = new List<string>();
        foreach (var friend in friendList) {
            // A uid that appears twice in friendList is added twice.
            if (socialData.invitedPlayers.Contains(friend.facebookUid) && !socialData.confirmedInvitePlayers.Contains(friend.facebookUid)) {
                confirmed.Add(friend.facebookUid);
            }
        }
        Debug.Log("Invite success confirm: " + confirmed.Count);
        if (confirmed.Count > 0) { socialData.LogInviteSuccess(confirmed); }
    }
}
