/// <summary>
/// The 8-ball rack.
/// </summary>
public static class EightBallRule
{
    public enum BallType
    {
        SolidBall,
        FlowerBall,
        BlackBall
    }

    /// <summary>
    /// Ball type of each rack slot in the order of MathExt.MakeBallsTriangle: the apex first, then
    /// rows of 2 to 5. The black is in the middle of the third row and the back corners differ.
    /// </summary>
    public static BallType[] GetBallsTypePos()
    {
        return new BallType[15]
        {
            BallType.SolidBall,
            BallType.FlowerBall, BallType.SolidBall,
            BallType.SolidBall, BallType.BlackBall, BallType.FlowerBall,
            BallType.FlowerBall, BallType.SolidBall, BallType.FlowerBall, BallType.SolidBall,
            BallType.SolidBall, BallType.FlowerBall, BallType.FlowerBall, BallType.SolidBall, BallType.FlowerBall
        };
    }
}
