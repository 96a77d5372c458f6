/// <summary>
/// Holds the outcome of one shot: its result type, the time used, a ball count for the hole and a
/// first-in-bag id that defaults to -1 when omitted. FlipWinLoseResultType swaps Win and Lose and
/// leaves every other result type unchanged.
/// </summary>
public class OneHitResult
{
    public OneHitResult(BallOneHit.ResultType resultType, float useTime, int inHoleBallNumber, int firstInBagID = -1)
    {
        this.resultType = resultType;
        this.useTime = useTime;
        this.inHoleBallNumber = inHoleBallNumber;
        this.firstInBagID = firstInBagID;
    }

    public bool isFoul => resultType == BallOneHit.ResultType.Foul;
    public BallOneHit.ResultType resultType { get; private set; }

    public int firstInBagID { get; private set; }
    public float useTime { get; private set; }
    public int inHoleBallNumber { get; private set; }

    public void FlipWinLoseResultType()
    {
        if((resultType == BallOneHit.ResultType.Win) ){
            resultType = BallOneHit.ResultType.Lose;
        }else if(resultType == BallOneHit.ResultType.Lose){
            resultType = BallOneHit.ResultType.Win;
        }
    }
}
