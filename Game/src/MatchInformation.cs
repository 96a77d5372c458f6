/// <summary>
/// Facts about the match being played that outlive BallOneMatch's per-game state.
/// </summary>
public class MatchInformation
{
    // The tutorial shot: only the cue ball and ball 1, no clock, no opponent.
    public bool isTutorial;
}
