/// <summary>
/// One side of a match; BallOneMatch tells whose turn it is by comparing these references.
/// </summary>
public interface IBallGamePlayer
{
    void Begin();
}
