/// <summary>
/// The other side: a player on another device, or the AI.
/// </summary>
public class RivalBallGamePlayer : IBallGamePlayer
{
    // The rival's shots arrive through MatchNetwork or AiMgr, never from this device's input.
    public void Begin()
    {
        SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.Begin();
    }
}
