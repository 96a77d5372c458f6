/*
 * Shows the weekly rank reward popup. Init fills in the rank, a label for the board type, the
 * reward amount with its currency icon, and an optional portrait frame. OnSure then hides the
 * panel, credits the chips and gold, shows a currency notification and applies the frame's
 * portrait. It also writes the server time as the last claim for the prize's board, which the
 * ranking panel checks before offering a reward again that week.
 */
using PVPSdk;
using UnityEngine;
using UnityEngine.UI;

public class RankPrizePanel : MonoBehaviour
{
    public SpriteCollection portraitSprites;
    public Sprite[] moneySprites;
    public Text txtMoney;           //根据类型：0,chips,1:coins
    public Image imgMoney;          //根据类型：0,chips,1:coins
    public Text txtRankIndex;       //rank in the leaderboard 
    public Text txtRankIndexLbl;    //chips rank or wins rank
    public Text txtFrameName;
    public Image imgFrame;          //如果包含相框
    private RankPrize _rankPrize;
    public GameObject frameGO;
	void Start () 
    {

	}
	void Update () 
    {

	}
    public void Init(int rankIndex, RankPrize rankPrize, LeaderboardType type)
    {
        _rankPrize = rankPrize;
        if(type==LeaderboardType.CHIP)
        {
            txtRankIndexLbl.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.chips_rank);
        }
        else if (type == LeaderboardType.WON)
        {
            txtRankIndexLbl.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.wins_rank);
        }
        txtRankIndex.text = rankIndex.ToString();
        // Chips take priority for the icon; when neither amount is above zero the previous sprite
        // stays.
        if (rankPrize.chips>0)
        {
            imgMoney.sprite = moneySprites[0];
        }
        else if (rankPrize.gold>0)
        {
            imgMoney.sprite = moneySprites[1];
        }
        // The int sum is computed before the string concatenation, so chips 500 and gold 0 show
        // "500".
        txtMoney.text = rankPrize.chips + rankPrize.gold + "";
        if(rankPrize.frameId!=0)
        {
            // With a frame shown, the money icon moves to one fixed position; without a frame, it
            // moves to another.
            imgMoney.rectTransform.anchoredPosition = new Vector2(91f,65f);
            frameGO.SetActive(true);
            imgFrame.sprite = portraitSprites.GetSpriteByName(rankPrize.frame);
            txtFrameName.text = rankPrize.frameName;
        }
        else
        {
            imgMoney.rectTransform.anchoredPosition = new Vector2(-20f, 65f);
            frameGO.SetActive(false);
        }
    }
    //receive prize button handler
    public void OnSure()
    {
        //release self
        gameObject.SetActive(false);
        GameCurrency.GetInstance().AddCurrency(new GameMoney(_rankPrize.chips, _rankPrize.gold));
        NotifyPopper.GetCurrency(new GameMoney(_rankPrize.chips, _rankPrize.gold));

        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        FrontEndUserData.portraitManager.UsePortrait((PortraitType)_rankPrize.frameId);
        setter.BeginSet();
        // The claim time is stored under the prize's own type, not the type passed to Init.
        if (_rankPrize.type == LeaderboardType.CHIP)
        {
            setter.lastTakeChipsRankPrize = LoginService.serverTime;
        }
        else if(_rankPrize.type == LeaderboardType.WON)
        {
            setter.lastTakeWinsRankPrize = LoginService.serverTime;
        }
        setter.EndSet();
    }
}
