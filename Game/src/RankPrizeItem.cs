/*
 * Shows one prize tier: its rank or rank range, an optional portrait frame with its name, and the
 * chip or gold amount with a matching icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPrizeItem : MonoBehaviour
{
    public Sprite[] rankSprites;
    public GameObject frameGO;
    public Image imgRank;                   //rank index
    public Text txtRank;                    //#1～#4
    public Image imgFrame;                  //frame image
    public Text txtFrameName;               //frame name
    public Image imgBouns;                  //chips or coins
    public Text txtMoney;                   //money number
    public Sprite[] moneySprites;
    public SpriteCollection portraitSprites;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Init(RankPrize rankPrize)
    {
        // The frame block is shown only when a frame name is set, and activeSelf then decides
        // whether it gets filled.
        frameGO.SetActive(!string.IsNullOrEmpty(rankPrize.frame));
        if (frameGO.activeSelf)
        {
            imgFrame.sprite = portraitSprites.GetSpriteByName(rankPrize.frame);
            txtFrameName.text = rankPrize.frameName;
        }
        // A single rank from 1 to 3 uses an image, e.g. min=max=2 picks rankSprites[1]; any range
        // such as 4 to 10 becomes the text "#4~10".
        if (rankPrize.min == rankPrize.max && rankPrize.min <= 3)
        {
            imgRank.gameObject.SetActive(true);
            txtRank.gameObject.SetActive(false);
            imgRank.sprite = rankSprites[rankPrize.min - 1];
        }
        else
        {
            imgRank.gameObject.SetActive(false);
            txtRank.gameObject.SetActive(true);
            txtRank.text = "#" + rankPrize.min + "~" + rankPrize.max;
        }
        // Chips take precedence over gold; moneySprites[0] is the chips icon and [1] the gold one,
        // and when neither is above zero the icon and text keep their old values.
        if (rankPrize.chips > 0)
        {
            imgBouns.sprite = moneySprites[0];
            txtMoney.text = rankPrize.chips.ToString();
        }
        else if (rankPrize.gold > 0)
        {
            imgBouns.sprite = moneySprites[1];
            txtMoney.text = rankPrize.gold.ToString();
        }
    }
}
