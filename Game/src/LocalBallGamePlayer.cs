/// <summary>
/// The player on this device (both players offline).
/// </summary>
public class LocalBallGamePlayer : IBallGamePlayer
{
    // The local player's input is switched on by BallOneMatch at each of its turns.
    public void Begin()
    {
    }
}
