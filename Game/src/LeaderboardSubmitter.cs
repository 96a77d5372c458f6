/*
 * Lets only one leaderboard score submission be in flight at a time. The first call creates the
 * instance and sends at once; calls made while it exists are queued, and each submit response
 * sends the next queued request. When a response arrives with the queue empty, the instance
 * unsubscribes and clears itself, so the next call starts over.
 */
using PVPSdk;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardSubmitter {
    private Queue<Action> requests;

    private LeaderboardSubmitter() {
        requests = new Queue<Action>();
        PVPGlobal.handlerRegister.leaderboardSubmitScoreResponseHandler += getSubmitResponse;
    }

    private static LeaderboardSubmitter instance = null;

    #region Interface for submit content
    public static void SubmitChipCount() {
        if (instance == null) {
            instance = new LeaderboardSubmitter();
            instance.submitChipCount();
        } else {
            instance.addRequest(instance.submitChipCount);
        }
    }

    public static void WinOnce() {
        if (instance == null) {
            instance = new LeaderboardSubmitter();
            instance.winOnce();
        } else {
            instance.addRequest(instance.winOnce);
        }
    }
    #endregion

    #region Request subroutine
    private void submitChipCount() {
        // Reads the chip balance when sent, not when queued, so a delayed request submits the
        // latest value.
        Leaderboard.OpLeaderboardSubmitScore("id2", (uint)GameCurrency.GetInstance().chip, PVPSdk.Leaderboards.UpdateType.TotalScore, 0, 5f);
    }

    private void winOnce() {
        Leaderboard.OpLeaderboardSubmitScore("id1", 1, PVPSdk.Leaderboards.UpdateType.AddScore, (int)DateTime.Now.Ticks, 5f);
    }
    #endregion

    private void addRequest(Action request) {
        requests.Enqueue(request);
    }

    private void getSubmitResponse(int errorCode) {
        // The queue advances on every response, whatever errorCode holds.
        if (requests.Count == 0) {
            PVPGlobal.handlerRegister.leaderboardSubmitScoreResponseHandler -= getSubmitResponse;
            instance = null;
        } else {
            Action request = requests.Dequeue();
            request();
        }
    }
}
