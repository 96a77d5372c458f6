using PVPSdk;

/// <summary>
/// Outside a match, a lost server connection asks the player to reconnect; cancelling goes back to
/// login. Enabled after login, disabled on the login panel. The main, login and matching panels are
/// left to ServerResponse, and a match handles its own network errors.
/// </summary>
public class NonMatchNetworkProblemHandler
{
    private bool enabled;

    public void Enable()
    {
        if (enabled)
        {
            return;
        }
        enabled = true;
        PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler += networkError;
    }

    public void Disable()
    {
        if (!enabled)
        {
            return;
        }
        enabled = false;
        PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler -= networkError;
    }

    private void networkError()
    {
        var ui = SingleClass<UIMgr>.GetInstance();
        if (!enabled || SingleClass<BallOneMatch>.GetInstance().gameStart
            || ui.GetPanel(UIMgr.PanelType.MainPanel) != null
            || ui.GetPanel(UIMgr.PanelType.LoginPanel) != null
            || ui.GetPanel(UIMgr.PanelType.BattleMatchingPanel) != null)
        {
            return;
        }

        var text = RuntimeGameConfigs.instance.text;
        ConfirmPanel.ShowConfirmMsg(text.GetText(1127), text.GetText(1122) + text.GetText(1123),
                                    text.GetText(1124), reconnect, null, backToLogin, null);
    }

    private void reconnect(object param)
    {
        PVPGlobal.player.OpConnectGameServer();
    }

    private void backToLogin(object param)
    {
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel, null);
    }
}
