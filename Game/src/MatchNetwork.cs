/*
 * Turns local actions into small binary room messages and turns the rival's messages back into
 * calls on the match, the cue, the sight line and the panels. The constructor hooks this instance
 * into the SDK's handler register. Begin clears the per-match state, and Update applies the
 * rival's queued shots once this device is ready for them. Shots and time-outs are stored as raw
 * bytes and read back later by applyShot, so their payloads start with the command number; every
 * other command is handled as soon as it arrives. A rematch starts only after a flag has been set
 * by each side.
 */
using System.Collections.Generic;
using System.IO;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;

/// <summary>
/// The online match between two devices, over the room's messages: each side sends its aim, shot,
/// pocket call, time-out, chat and rematch wish, and applies the rival's. Both devices run the
/// same physics from the same shot, so only the shot itself travels. Nothing is sent outside an
/// online match.
/// </summary>
public class MatchNetwork
{
    /// <summary>
    /// The number travels as the message's custom command id, so both devices must use the same
    /// values.
    /// </summary>
    private enum Command
    {
        Sight = 1,
        HitBall = 2,
        Expression = 3,
        SelectHole = 4,
        Rematch = 5,
        TimeOut = 6
    }

    // Shots and time-outs of the rival wait until this device has finished the previous shot.
    private Queue<byte[]> pendingShots = new Queue<byte[]>();
    /// <summary>
    /// These hold the rematch wishes of this side and of the rival. Each is cleared by Begin, or
    /// once both are set and the rematch starts.
    /// </summary>
    private bool selfRematch;
    private bool rivalRematch;

    public MatchNetwork()
    {
        PVPGlobal.handlerRegister.roomNewMessageBroadcastHandler += roomNewMessageBroadcast;
        PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler += gameServerNetworkError;
        PVPGlobal.handlerRegister.connectedToGameServerEventHandler += connectedToGameServer;
        PVPGlobal.handlerRegister.otherConnectionLosedBroadcastHandler += otherConnectionLosed;
        PVPGlobal.handlerRegister.otherConnectingRecoveryBroadcastHandler += otherConnectingRecovery;
    }

    /// <summary>
    /// This is true only while a room exists and the match is not a local one; send drops every
    /// message otherwise.
    /// </summary>
    private bool online
    {
        get
        {
            var match = SingleClass<BallOneMatch>.GetInstance();
            return PVPGlobal.room != null && !match.isLocalMatch;
        }
    }

    /// <summary>
    /// Call this at the start of each match, so shots, time-outs and rematch wishes left over from
    /// the last match are not applied to it.
    /// </summary>
    public void Begin()
    {
        pendingShots.Clear();
        selfRematch = false;
        rivalRematch = false;
    }

    public void Update()
    {
        var match = SingleClass<BallOneMatch>.GetInstance();
        var oneHit = SingleClass<BallOneHit>.GetInstance();
        // The conditions are checked again before each shot. If applying one makes hitting true or
        // hands the turn over, the remaining shots stay queued for a later call.
        while (pendingShots.Count != 0 && match.inMatch && !match.isLocalPlayerTurn && !oneHit.hitting)
        {
            applyShot(pendingShots.Dequeue());
        }
    }

    public void SendSightPosition(Vector3 sightPosition, bool directChange)
    {
        // The payload is 13 bytes: three floats for the point and one byte for the bool.
        send(Command.Sight, w => { writeVector3(w, sightPosition); w.Write(directChange); });
    }

    public void SendHitBallMessage(float power, Vector3 sightPosition)
    {
        var oneHit = SingleClass<BallOneHit>.GetInstance();
        Vector2 white = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.whiteBall.ballPlanePosition;
        send(Command.HitBall, w =>
        {
            // The command is repeated inside the payload because the bytes are queued as they are,
            // and applyShot tells a shot from a time-out by this first int.
            w.Write((int)Command.HitBall);
            w.Write(power);
            writeVector3(w, sightPosition);
            w.Write(oneHit.englishPos.x);
            w.Write(oneHit.englishPos.y);
            w.Write(oneHit.callHoleID);
            // The cue ball's spot on the ball plane goes last. The full payload is 40 bytes: an
            // int, a float, three floats, two floats, an int and two floats.
            w.Write(white.x);
            w.Write(white.y);
        });
    }

    public void SendTimeOutMessage()
    {
        // The payload is just the 4-byte command number, so a time-out can share the shot queue
        // and its first-int check.
        send(Command.TimeOut, w => w.Write((int)Command.TimeOut));
    }

    // -1 for the one not sent.
    public void SendExpressionMessage(int expressionIdx, int sentenceIdx)
    {
        send(Command.Expression, w => { w.Write(expressionIdx); w.Write(sentenceIdx); });
    }

    public void SendSelectHoleMessage()
    {
        send(Command.SelectHole, w => w.Write(SingleClass<BallOneHit>.GetInstance().callHoleID));
    }

    // Both sides asking starts the next match in the same room.
    public void SendRematchMessage()
    {
        selfRematch = true;
        // The payload is empty; the command id alone carries the wish. The own flag is set first
        // so that checkRematch can start the match if the rival has already asked.
        send(Command.Rematch, w => { });
        checkRematch();
    }

    /**************************  Private  **************************/

    private void send(Command command, System.Action<BinaryWriter> write)
    {
        if (!online)
        {
            return;
        }
        var stream = new MemoryStream();
        // The writer is disposed before ToArray, which still returns everything written even from
        // a closed MemoryStream.
        using (var writer = new BinaryWriter(stream))
        {
            write(writer);
        }
        PVPGlobal.room.OpSendMessage((int)command, stream.ToArray());
    }

    private void roomNewMessageBroadcast(int errorCode, RoomNewMessage roomMessage)
    {
        // Failed or empty broadcasts are dropped without any reply.
        if (errorCode != 0 || roomMessage == null)
        {
            return;
        }
        var reader = new BinaryReader(new MemoryStream(roomMessage.message));
        var match = SingleClass<BallOneMatch>.GetInstance();
        var operation = SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation;
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        // Ids outside Command match no case and are ignored.
        switch ((Command)roomMessage.customCommandId)
        {
            case Command.Sight:
                // The fields are read before the turn check; a sight that arrives during this
                // player's own turn is then dropped.
                Vector3 sight = readVector3(reader);
                bool directChange = reader.ReadBoolean();
                if (!match.inMatch || match.isLocalPlayerTurn)
                {
                    break;
                }
                // The first point shows the line. Later points jump the line to the spot when
                // directChange is set, and move it otherwise.
                if (!operation.isSightLineShown)
                {
                    operation.ShowSightLine(sight, false);
                }
                else if (directChange)
                {
                    operation.ChangeSightLine(sight);
                }
                else
                {
                    operation.MoveSightLine(sight);
                }
                break;
            case Command.HitBall:
            case Command.TimeOut:
                // The whole message is kept, command number included. Update then runs at once, so
                // a shot that can be applied now is not held back.
                pendingShots.Enqueue(roomMessage.message);
                Update();
                break;
            case Command.Expression:
                int expressionIdx = reader.ReadInt32();
                int sentenceIdx = reader.ReadInt32();
                // Without the panel the expression is dropped, not kept for later.
                if (pvpPanel == null)
                {
                    break;
                }
                // Any negative index skips that part, so one message can carry an expression, a
                // sentence or both.
                if (expressionIdx >= 0)
                {
                    pvpPanel.ShowExpression(false, RuntimeGameConfigs.instance.emotion.GetConfig(expressionIdx));
                }
                if (sentenceIdx >= 0)
                {
                    pvpPanel.ShowSentence(false, RuntimeGameConfigs.instance.praise.GetConfig(sentenceIdx).textContent);
                }
                break;
            case Command.SelectHole:
                int holeID = reader.ReadInt32();
                // The hole is stored even when no panel is open; only the display needs the panel.
                SingleClass<BallOneHit>.GetInstance().callHoleID = holeID;
                if (pvpPanel != null)
                {
                    pvpPanel.pvpPanelAssignHole.SelectOneHole(holeID);
                }
                break;
            case Command.Rematch:
                // The rival's wish is kept even when no settlement panel is open.
                rivalRematch = true;
                var settlement = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) as SettlementPanel;
                if (settlement != null)
                {
                    settlement.ShowRivalRematchMsg(true);
                }
                checkRematch();
                break;
        }
    }

    private void applyShot(byte[] message)
    {
        var reader = new BinaryReader(new MemoryStream(message));
        var oneHit = SingleClass<BallOneHit>.GetInstance();
        // The first int, written by the sender, tells a time-out from a shot.
        if ((Command)reader.ReadInt32() == Command.TimeOut)
        {
            oneHit.TimeOut();
            return;
        }

        // The fields are read in exactly the order SendHitBallMessage writes them, so any change
        // must be made on both sides.
        float power = reader.ReadSingle();
        Vector3 sight = readVector3(reader);
        Vector2 english = new Vector2(reader.ReadSingle(), reader.ReadSingle());
        int callHoleID = reader.ReadInt32();
        Vector2 white = new Vector2(reader.ReadSingle(), reader.ReadSingle());

        var ballLogic = SingleClass<FightMgr>.GetInstance().ballLogic;
        // English and the called hole are set before HitBall, so the shot is made with the rival's
        // values rather than this device's.
        oneHit.ChangeEnglishPosition(english);
        oneHit.callHoleID = callHoleID;
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.pvpEnglish.ShowRivalEnglish(english);
        }
        // The rival's cue ball, placed in hand or not, starts where it was on that device.
        ballLogic.matchResource.ChangeWhiteBallPosition(ColliderMgr.BallPlaneToWorld(white));
        ballLogic.ballOperation.HitBall(power, sight);
    }

    private void checkRematch()
    {
        // The flags are cleared before BeginFight, so a later message cannot start the rematch a
        // second time.
        if (selfRematch && rivalRematch)
        {
            selfRematch = false;
            rivalRematch = false;
            var fightMgr = SingleClass<FightMgr>.GetInstance();
            // The next match reuses the current battleConfig.
            fightMgr.BeginFight(fightMgr.battleConfig, true, false);
        }
    }

    private void gameServerNetworkError()
    {
        var match = SingleClass<BallOneMatch>.GetInstance();
        // Only an online match in progress reacts to a lost connection.
        if (!match.inMatch || match.isLocalMatch)
        {
            return;
        }
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.ShowReconnectIcon(true);
        }
        match.NetworkErrorKickOutRoom();
    }

    private void connectedToGameServer(int errorCode)
    {
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        // A failed reconnect leaves the reconnect icon shown.
        if (errorCode == 0 && pvpPanel != null)
        {
            pvpPanel.ShowReconnectIcon(false);
        }
    }

    /// <summary>
    /// The errorCode and the player id are not used; any report shows the rival's network notice.
    /// </summary>
    private void otherConnectionLosed(int errorCode, ulong otherPlayerId)
    {
        showRivalNetwork(true);
    }

    private void otherConnectingRecovery(int errorCode, ulong otherPlayerId)
    {
        showRivalNetwork(false);
    }

    private void showRivalNetwork(bool problem)
    {
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.ShowNetworkMsg(problem, false);
        }
    }

    /// <summary>
    /// Writes three floats in x, y, z order, 12 bytes in all; readVector3 reads them back in the
    /// same order.
    /// </summary>
    private static void writeVector3(BinaryWriter writer, Vector3 v)
    {
        writer.Write(v.x);
        writer.Write(v.y);
        writer.Write(v.z);
    }

    private static Vector3 readVector3(BinaryReader reader)
    {
        return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }
}
