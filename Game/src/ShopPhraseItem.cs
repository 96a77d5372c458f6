/*
 * Shop cell for a phrase bundle bought with chips or gold, filling its text slots from the praise
 * config group. Ownership is read from the local user's chat data on each access. Buy checks the
 * balance, unlocks the group, deducts the cost and swaps the buy button for the bought mark; if
 * the balance is short, it calls currencyNotEnough.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPhraseItem : ShopChatItem
{
    
    public Text[] texts;

    public GameObject buyButton;
    public GameObject boughtMark;
    public AudioSource buySound;

    private string bundleName;
    
    public override void Init(ChatConfig chat)
    {
        bundleIdentifier = chat.name;
        weight = chat.weight;
        type.text = chat.displayName;
        var configs = RuntimeGameConfigs.instance.praise.GetConfigGroup(bundleIdentifier);
        // The first config's name labels the purchase in the analytics event.
        bundleName = configs[0].name;
        for (int i = 0; i < configs.Count; ++i)
        {
            // The texts array needs at least as many entries as the group has configs.
            texts[i].text = configs[i].textContent;
        }
        buyButton.SetActive(!purchased);
        boughtMark.SetActive(purchased);

        cost.chip = chat.chip;
        cost.gold = chat.gold;
        // The chip price is shown whenever it is above 0; otherwise gold is shown with the gold
        // icon.
        var mNumber = chat.chip > 0 ? chat.chip : chat.gold;
        price.text = Util.FormatDigit(mNumber.ToString());
        costIcon.sprite = chat.chip > 0 ? chipIcon : goldIcon;
    }

    protected override bool purchased { get { return UserCustomDataGetter.LocalUser().chatData.IsPhraseGroupUnlocked(bundleIdentifier); } }

    public void Buy()
    {
        if (GameCurrency.GetInstance().HaveEnoughCurrency(cost))
        {
            UserCustomDataGetter.LocalUser().chatData.UnlockPhraseGroup(bundleIdentifier);
            GameCurrency.GetInstance().UseCurrency(cost);
            buyButton.SetActive(false);
            boughtMark.SetActive(true);
            DeductMoney.Display(cost);
            buySound.Play();
            GameAnalytics.instance.CustomEvent("Buying", new System.Collections.Generic.Dictionary<string, object>
            {
                {"product","Phrase "+bundleName}
            });
        }
        else
        {
            Debug.Log("Currency not enough, can't buy.");
            currencyNotEnough();
        }
    }
}
