/// <summary>
/// GameSound plays the child AudioSource whose lower-cased name is the lower-cased member name.
/// Value 0 is the default button tap sound (TapSound).
/// </summary>
public enum GameSoundType
{
	Tap = 0,
	Click,
	Change,
	Btn,
	Return,
	BGM,
	Login,
	Rolling,
	Applause,
	Ready,
	Clock,
	Matching,
	VS,
	MatchingChips,
	ChipBomb,
	Chat,
	Attention,
	ShootHigh,
	Pocket,
	CollideRailHigh,
	CollideRailMedium,
	CollideRailLow,
	CollideRailTiny,
	CollideBallHigh,
	CollideBallMedium,
	CollideBallLow,
	CollideBallTiny,
}
