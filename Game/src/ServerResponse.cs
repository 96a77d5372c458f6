/*
 * Turns PVP SDK callbacks into UI reactions. RegisterAction attaches two handlers: a game-server
 * network error, routed by whichever of the main, login or matching panels is open, and a
 * rival-left-room broadcast, which either handles an error code or updates the settlement panel.
 * Every UI step goes through the shared UIMgr instance, and the confirm dialog's callbacks either
 * reconnect or return to the main panel.
 */
using PVPSdk;
using PVPSdk.protocols;

public class ServerResponse : SingleClass<ServerResponse>
{
    public void RegisterAction()
    {
        // Uses +=, so calling this twice attaches each handler twice and every event then runs it
        // twice.
        PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler += OnGameServerNetworkErrorEventHandler;
        PVPGlobal.handlerRegister.otherMemberLeaveRoomBroadcastHandler += OnOtherMemberLeaveRoomBroadcastHandler;
    }

    private void OnGameServerNetworkErrorEventHandler()
    {
        UnityEngine.Debug.Log("gameServerNetworkErrorEventHandler");
        doNetworkError();
    }

    private void OnOtherMemberLeaveRoomBroadcastHandler(int errorCode, ulong memberUid)
    {
        // Only 0 and 203 count as success; any other code goes to dealWithErrorCode, and the
        // settlement panel is left untouched.
        if (!ErrorCodeLegal(errorCode))
        {
            dealWithErrorCode(errorCode);
            return;
        }

        UnityEngine.Debug.Log("OnOtherMemberLeaveRoomBroadcastHandler");

        var panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) as SettlementPanel;
        if (panel != null)
        {
            panel.ShowRivalRematchMsg(false);
        }
    }

    bool ErrorCodeLegal(int errorCode)
    {
        return errorCode == 0 || errorCode == 203;
    }

    void dealWithErrorCode(int errorCode)
    {
        // Each case acts only when a given panel is open; codes with no case, and cases whose
        // panel is absent, just reach the warning log below.
        switch (errorCode)
        {
            case 11003:
                if (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) != null ||
                    SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) != null)
                {
                    HintPanel.ShowHintMsg(RuntimeGameConfigs.instance.text.GetText(1046));
                }
                break;
            case 201:
                var settlement = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel);
                if (settlement != null)
                {
                    SingleClass<FightMgr>.GetInstance().LeaveRoom();
                }
                break;
            case 204: // room destroy because other member leave. dismiss matching panel
                if (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.BattleMatchingPanel) != null)
                {
                    var text = RuntimeGameConfigs.instance.text;

                    HintPanel.ShowHintMsg(text.GetText(1014) + text.GetText(1123));
                    PVPGlobal.room.OpLeaveRoom(0f);

                    SingleClass<UIMgr>.GetInstance().ClearPanels();
                    SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null);
                }
                break;
            default:
                break;
        }

        UnityEngine.Debug.LogWarning("Server response error, errorCode = " + errorCode);
    }

    /******************************************** Special Error ********************************************/
    void doNetworkError()
    {
        // Checks panels in a fixed order and acts on the first one that is open; if none of the
        // three is open, the error is ignored.
        if (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) != null)
        {
            SingleClass<UIMgr>.GetInstance().ClearPanels();
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel, null);
        }
        else if (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.LoginPanel) != null)
        {
            Loading.End();
        }
        else if (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.BattleMatchingPanel) != null)
        {
            var text = RuntimeGameConfigs.instance.text;
            // networkReconnect asks the SDK to reconnect to the game server; matchFail returns to
            // the main panel.
            ConfirmPanel.ShowConfirmMsg(text.GetText(1127), text.GetText(1122) + text.GetText(1015),
                                        text.GetText(1198), networkReconnect, null, matchFail, null);
        }
    }

    private void networkReconnect(object param)
    {
        PVPGlobal.player.OpConnectGameServer();
    }

    private void matchFail(object param)
    {
        // Does nothing once a match has started or the player is in a room, so a late answer to
        // the dialog cannot tear down a live game.
        if (SingleClass<BallOneMatch>.GetInstance().gameStart || PVPGlobal.isInRoom)
        {
            return;
        }

        GameSound.Stop(GameSoundType.Matching);
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null);
    }
}
