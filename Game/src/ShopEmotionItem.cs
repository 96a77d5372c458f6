/*
 * Shop cell for an emotion bundle bought with chips or gold. Init fills the image slots from the
 * bundle's emotion config group and sets the price and buttons. purchased is read from the local
 * user's chat data on each access. Buy unlocks the group and deducts the cost when the user can
 * afford it, and otherwise calls currencyNotEnough.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopEmotionItem : ShopChatItem
{
    public GameObject buyButton;
    public GameObject boughtMark;
    public Image[] emotions;
    public AudioSource buySound;
    public SpriteCollection emotionSprites;
    
    private string bundleName;
    
    public override void Init(ChatConfig chat)
    {
        bundleIdentifier = chat.name;
        type.text = chat.displayName;
        weight = chat.weight;
        var configs = RuntimeGameConfigs.instance.emotion.GetConfigGroup(bundleIdentifier);
        // The first config's name labels the purchase in the analytics event.
        bundleName = configs[0].name;
        // The emotions array needs at least as many slots as the group has configs.
        for (int i = 0; i < configs.Count; ++i)
        {
            emotions[i].sprite = emotionSprites.GetSpriteByName(configs[i].imageName);
        }
        buyButton.SetActive(!purchased);
        boughtMark.SetActive(purchased);
        
        cost.chip = chat.chip;
        cost.gold = chat.gold;
        // The chip price takes precedence. For example, chip 50 and gold 10 shows 50 with the chip
        // icon; gold is shown only when chip is 0 or less.
        var mNumber = chat.chip > 0 ? chat.chip : chat.gold;
        price.text = Util.FormatDigit(mNumber.ToString());
        costIcon.sprite = chat.chip > 0 ? chipIcon : goldIcon;
    }

    protected override bool purchased { get { return UserCustomDataGetter.LocalUser().chatData.IsEmotionGroupUnlocked(bundleIdentifier); } }
    
    public void Buy()
    {
        if (GameCurrency.GetInstance().HaveEnoughCurrency(cost))
        {
            UserCustomDataGetter.LocalUser().chatData.UnlockEmotionGroup(bundleIdentifier);
            GameCurrency.GetInstance().UseCurrency(cost);
            DeductMoney.Display(cost);
            buySound.Play();
            buyButton.SetActive(false);
            boughtMark.SetActive(true);
            GameAnalytics.instance.CustomEvent("Buying", new System.Collections.Generic.Dictionary<string, object>
            {
                {"product","Emotion "+bundleName}
            });
        }
        else
        {
            Debug.Log("Currency not enough, can't buy.");
            currencyNotEnough();
        }
    }
}
