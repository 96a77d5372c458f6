/// <summary>
/// Twenty-five quest kinds with explicit values 0 to 24, so an unset value reads as None and each
/// member keeps its number even if members are reordered.
/// </summary>
public enum QuestType
{
	None = 0,
	Competition = 1,
	Win = 2,
	WinChips = 3,
	GetTrophy = 4,
	PVP = 5,
	Goal = 6,
	Combo = 7,
	Buy = 8,
	Consume = 9,
	Spin = 10,
	Message = 11,
	WatchAD = 12,
	GiveGift = 13,
	WinCup = 14,
	TimeLimitWin = 15,
	FirstRoundGoal = 16,
	OnePotInHole = 17,
	WinFirstTurn = 18,
	WinOtherNotPotInHole = 19,
	BeginBlack = 20,
	OnlineTime = 21,
	HoleInOne = 22,
	MaxPowerWin = 23,
	PotUseEnglisth = 24
}
