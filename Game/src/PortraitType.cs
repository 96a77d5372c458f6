/// <summary>
/// Index of a portrait in the purchase flags; the lower-cased name is its PortraitConfig key.
/// normal is the built-in "default" portrait every player owns (declared after Default so that
/// ToString gives "Default").
/// </summary>
public enum PortraitType
{
	Default = 0,
	normal = Default,
	Red,
	Blue,
	Orange,
	Green,
	Purple,
	Pink,
	Cheese,
	Wood,
	StarryNight,
	CopperMedal,
	SilverMedal,
	GoldMedal,
}
