/*
 * Runs one opponent-matching request against the PVP lobby and reports the outcome through
 * matchSuccess or matchFail. The constructor subscribes four handlers on
 * PVPGlobal.handlerRegister. Start computes a score band, sends the match request and starts a
 * coroutine that polls once a second. Polling succeeds once PVPGlobal.room is non-null, and fails
 * when the finished broadcast sets endMatchProcess or after 15 to 20 checks. Assign the callbacks
 * before the coroutine ends, since they are read only then.
 */
using PVPSdk;
using System.Collections;
using UnityEngine;

public class BattleMatchingService
{
    public System.Action matchSuccess;
    public System.Action matchFail;

    private int lobbyID;
    private int matchTime;
    private int score;
    /// <summary>
    /// Set by the finished-broadcast handler and read by the polling coroutine on its next check.
    /// </summary>
    private bool endMatchProcess;
    private bool canceled;

    public BattleMatchingService(int lobbyID, int matchTime, int score)
    {
        this.lobbyID = lobbyID;
        this.matchTime = matchTime;
        this.score = score;
        PVPGlobal.handlerRegister.roomMatchOpponentResponseHandler += roomMatchOpponentResponse;
        PVPGlobal.handlerRegister.roomMatchOpponentFinishedBroadcastHandler += roomMatchOpponentFinishedBroadcast;
        PVPGlobal.handlerRegister.connectedToGameServerEventHandler += reconnected;
        PVPGlobal.handlerRegister.roomCancelMatchOpponentResonseHandler += cancelMatchResponse;
    }

    public void Start()
    {
        UnityEngine.Debug.Log("MATCHING SERVICE - Start");
        // Both bounds stay -1 unless the level config or the losing-streak rule below sets them.
        int maxScore = -1;
        int minScore = -1;
        // Only players at level 5 or below use the "Score" constant, written as min_max: "100_800"
        // gives min 100 and max 800. Any other number of parts leaves both at -1, and int.Parse
        // throws if a part is not an integer.
        if (FrontEndUserData.level <= 5)
        {
            string initialConfig = RuntimeGameConfigs.instance.constant.GetConstantValue("Score");
            if (!string.IsNullOrEmpty(initialConfig))
            {
                string[] configParsed = initialConfig.Split('_');
                if (configParsed.Length == 2)
                {
                    minScore = int.Parse(configParsed[0]);
                    maxScore = int.Parse(configParsed[1]);
                }
            }
        }

        if (SingleClass<FightMgr>.GetInstance().ballLogic.continuousLose >= 2)
        {
            minScore = 0;
            // After two or more straight losses the band starts at 0 and its top is kept between 1
            // and score - 1, so the opponent scores below this player; with a configured max of
            // 800 and score 500, the max becomes 499, and with no max configured it is 499 too.
            maxScore = UnityEngine.Mathf.Clamp(maxScore < 0 ? score - 1 : maxScore, minScore + 1, score - 1);
        }

        endMatchProcess = false;
        Lobby.OpMatchOpponentWithLobbyId(lobbyID, score, minScore, maxScore, matchTime, 0, 9);
        CoroutineRunner.RunCoroutine(matchProcess());
    }

    public void Cancel()
    {
        // Polling stops: neither matchFail nor matchSuccess fires after a cancel.
        canceled = true;
        if (PVPGlobal.lobby != null)
            PVPGlobal.lobby.OpCancelMatchOpnnent(5f);
        else
            dispose();
    }

    private void dispose()
    {
        PVPGlobal.handlerRegister.roomMatchOpponentResponseHandler -= roomMatchOpponentResponse;
        PVPGlobal.handlerRegister.roomMatchOpponentFinishedBroadcastHandler -= roomMatchOpponentFinishedBroadcast;
        PVPGlobal.handlerRegister.connectedToGameServerEventHandler -= reconnected;
        PVPGlobal.handlerRegister.roomCancelMatchOpponentResonseHandler -= cancelMatchResponse;
    }

    private IEnumerator matchProcess()
    {
        // Random.Range with ints excludes the upper bound, so this gives 15 to 20 checks, about 15
        // to 20 seconds before timing out.
        int checkTimes = Random.Range(15, 21);
        var wait = new WaitForSeconds(1);
        while (checkTimes > 0)
        {
            // The room is checked before endMatchProcess, so success wins when both hold on the
            // same check.
            if (PVPGlobal.room != null)
            {
                dispose();
                if (matchSuccess != null)
                    matchSuccess();
                yield break;
            }

            if (endMatchProcess)
            {
                dispose();
                if (matchFail != null)
                    matchFail();
                yield break;
            }

            checkTimes--;
            yield return wait;
            // A cancel is seen only after the wait, and this exit skips dispose, leaving handler
            // removal to the cancel path.
            if (canceled)
                yield break;
        }

        // Reached only when every check ran without a room or a finished broadcast.
        dispose();
        if (matchFail != null)
            matchFail();
    }

    /// <summary>
    /// Only logs; the outcome comes from the broadcast flag and the room poll.
    /// </summary>
    private void roomMatchOpponentResponse(int errorCode, bool isMatchFinished, System.Collections.Generic.List<PlayerMiniInfo> miniInfos)
    {
        if (errorCode != 0)
        {
            UnityEngine.Debug.Log(string.Format("Room match opponent response with error code {0}", errorCode));
        }
        else
        {
            UnityEngine.Debug.Log("MATCHING SERVICE - Match opponent response.");
        }
    }

    private void roomMatchOpponentFinishedBroadcast(int errorCode)
    {
        // Codes 0 and 203 both end polling, which then reports failure unless a room already
        // exists. Other codes are only logged, and polling continues.
        if (errorCode != 0 && errorCode != 203)
        {
            UnityEngine.Debug.Log(string.Format("Room match opponent finished broadcast with error code {0}", errorCode));
        }
        else
        {
            UnityEngine.Debug.Log("MATCHING SERVICE - Match finished broadcast.");
            endMatchProcess = true;
        }
    }

    /// <summary>
    /// Only logs; a reconnect does not restart or end matching.
    /// </summary>
    private void reconnected(int errorCode)
    {
        if (errorCode != 0)
        {
            UnityEngine.Debug.LogWarning(string.Format("connectedToGameServer callback error with code {0}", errorCode));
        }
        else
        {
            UnityEngine.Debug.Log("MATCHING SERVICE - Reconnected.");
        }
    }

    private void cancelMatchResponse(int errorCode)
    {
        // The handlers are detached whatever the error code.
        if (errorCode != 0)
        {
            UnityEngine.Debug.LogWarning(string.Format("Cancel matching callback error with code {0}", errorCode));
        }
        UnityEngine.Debug.Log("MATCHING SERVICE - Matching canceled.");
        // Handlers are detached here, in Cancel when there is no lobby, and when matching ends.
        dispose();
    }
}
