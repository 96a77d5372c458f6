/*
 * Fills the personal data panel's statistic texts from a player's GameStatistic, either for a
 * given player or for the local one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailInformation : BasePersonalDataPanel {
    public Text wins;
    public Text winStreak;
    public Text winRate;
    public Text potted;
    public Text breaic;
    public Text combo;
    public Text escapeRate;

    public override void Initialize(IAppPlayerInfo data)
    {
        GameStatistic gameStatistic = new UserCustomDataGetter(data).statistic;

        wins.text = gameStatistic.winCount.ToString();
        winStreak.text = gameStatistic.maxWinStreak.ToString();
        // Rates are fractions turned into whole percents by truncation, so 0.678 shows as 67%.
        winRate.text = string.Format("{0}%", (int)(gameStatistic.winRate * 100));
        potted.text = gameStatistic.ballPotCount.ToString();
        breaic.text = gameStatistic.breaic.ToString();
        combo.text = gameStatistic.maxCombo.ToString();
        escapeRate.text = string.Format("{0}%", (int)(gameStatistic.escapeRate * 100));
    }

    public override void InitializeAsLocal()
    {
        Initialize(new AppPlayerInfoAdapter(PVPSdk.PVPGlobal.localAppPlayer));
    }
}
