/*
 * Fills the basic-information section with name, level, experience bar, portrait and flag. For
 * another player it reads these from their custom data, and for the local player from
 * FrontEndUserData.
 */
using UnityEngine;
using UnityEngine.UI;
using PVPSdk;

public class PlayerBasicInformation : BasePersonalDataPanel
{
	public Text userName;
	public Text level;
	public Text exp;
	public Text division;
	public Image expBar;
	public Image divisionImg;
	public PlayerPortrait portrait;
	public CountryCodeIcon countryFlag;
	
	public override void Initialize(IAppPlayerInfo data)
	{
		var accessor = new UserCustomDataGetter(data);
		this.initialize(data.name, accessor.level, accessor.exp, accessor.portrait, data.countryCode);
	}

	public override void InitializeAsLocal()
	{
		this.initialize(
			PVPGlobal.localAppPlayer.name,
			FrontEndUserData.level,
			FrontEndUserData.exp,
			FrontEndUserData.portraitManager,
			PVPGlobal.localAppPlayer.countryCode);
	}

	private void initialize(string name, int level, int exp, PortraitManager portrait, string countryCode)
	{
		this.userName.text = name;
		this.level.text = level.ToString();
		// PlayerLevel derives the bar fill and the totals from the level, the experience and the
		// configured experience per level; the text reads totalExp/needTotalExp, such as
		// "120/300".
		var levelInfo = new PlayerLevel(level, exp, RuntimeGameConfigs.instance.levelExp);
		this.expBar.fillAmount = levelInfo.expPercentage;
		this.exp.text = string.Format("{0}/{1}", levelInfo.totalExp, levelInfo.needTotalExp);
		this.portrait.Change(portrait.usingPortrait);
		countryFlag.Change(countryCode);
	}
}
