/*
 * Wraps one incoming friend challenge as a state machine. It starts IN_PROGRESS and moves to a
 * refused, canceled or matched state, either through local calls or through PVP broadcasts that
 * are filtered by the challenge key. Each notify delegate fires only on the move out of
 * IN_PROGRESS. The constructor subscribes three broadcast handlers, so Dispose must be called to
 * detach them.
 */
using System;
using PVPSdk;

public class FriendBattleRequest
{
    public enum State
    {
        IN_PROGRESS = 0, LOCAL_REFUSED, REMOTE_REFUSED, LOCAL_CANCELED, REMOTE_CANCELED, MATCH_SUCCESS
    }

    public Action refuseNotify;
    public Action cancelNotify;
    public Action matchSuccessNotify;

    public PVPSdk.PVP.SocialChallengeInfo info;

    public FriendBattleRequest (PVPSdk.PVP.SocialChallengeInfo info)
    {
        this.info = info;
        this.state = State.IN_PROGRESS;
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler += this.remoteRefuse;
        PVPGlobal.handlerRegister.socialOtherCancelChallengeBroadcastHandler += this.remoteCancel;
        // Two handlers share the take-up-finished broadcast and split it by error code:
        // remoteRefuse reacts only to 13103, and friendBattleConfirmed only to 0.
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler += this.friendBattleConfirmed;
    }

    public bool active
    {
        get { return this.state == State.IN_PROGRESS; }
    }

    public State state { get; private set; }

    public void Dispose ()
    {
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler -= this.remoteRefuse;
        PVPGlobal.handlerRegister.socialOtherCancelChallengeBroadcastHandler -= this.remoteCancel;
        PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler -= this.friendBattleConfirmed;
    }

    public void Accept ()
    {
        // Only calls Social.OpTakeUpChallenge; the state changes when the take-up-finished
        // broadcast arrives.
        Social.OpTakeUpChallenge (info.key, true);
    }

    public void Refuse ()
    {
        Social.OpTakeUpChallenge (info.key, false);
        // Read before the state is overwritten, because afterwards it is no longer IN_PROGRESS.
        // The state is replaced even if the request had already ended, but the notify is skipped
        // in that case.
        bool needNotify = this.state == State.IN_PROGRESS && refuseNotify != null;
        this.state = State.LOCAL_REFUSED;
        if (needNotify)
            refuseNotify ();
    }

    public void Cancel ()
    {
        Social.OpCancelChallenge (info.key);
        bool needNotify = this.state == State.IN_PROGRESS && cancelNotify != null;
        this.state = State.LOCAL_CANCELED;
        if (needNotify)
            cancelNotify ();
    }

    private void remoteRefuse (int errorCode, string key, string challengePlayerId)
    {
        // Broadcasts for other challenges are ignored by comparing keys.
        if (key.Equals (info.key) && errorCode == 13103)
        {
            var needNotify = this.state == State.IN_PROGRESS && refuseNotify != null;
            this.state = State.REMOTE_REFUSED;
            if (needNotify)
                refuseNotify ();
        }
    }

    private void remoteCancel (int errorCode, string key, ulong challengePlayerId)
    {
        if (errorCode == 0 && key.Equals (info.key))
        {
            var needNotify = this.state == State.IN_PROGRESS && cancelNotify != null;
            this.state = State.REMOTE_CANCELED;
            if (needNotify)
                cancelNotify ();
        }
    }

    private void friendBattleConfirmed (int errorCode, string key, string challengePlayerId)
    {
        if (errorCode == 0 && key.Equals (info.key))
        {
            var needNotify = this.state == State.IN_PROGRESS && matchSuccessNotify != null;
            this.state = State.MATCH_SUCCESS;
            if (needNotify)
                matchSuccessNotify ();
        }
    }
}
