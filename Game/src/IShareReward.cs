/// <summary>
/// Gives the current sharing reward and grants it, once by default.
/// </summary>
public interface IShareReward
{
	GameMoney GetCurrentReward();
	void GainReward(int times = 1);
}
