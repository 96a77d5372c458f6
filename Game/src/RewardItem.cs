/*
 * Fills one reward row with an icon, the formatted amount and a multiplier label, accepting only
 * single-currency chip or gold values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardItem : MonoBehaviour {
    public Text times;
    public Image icon;
    public ImageNumberFlexible amount;
    public Sprite chip;
    public Sprite gold;

    public void Initialize(GameMoney money, int times = 1)
    {
        // A row has one icon and one amount, so mixed-currency money is rejected before anything
        // is shown.
        if(!money.singleValue)
        {
            throw new ArgumentException("None single value GameMoney is not support.");
        }

        amount.ChangeNumber(Util.FormatDigit(money.amount.ToString()));

        switch(money.moneyType)
        {
            case GameMoney.MoneyType.CHIP:
                icon.sprite = chip;
                break;
            case GameMoney.MoneyType.GOLD:
                icon.sprite = gold;
                break;
            default:
                // Any money type other than chip or gold throws, after the amount has already been
                // written.
                throw new Exception("Not support money type.");
        }

        // The label is hidden when times is 1, but its text is still set; times 3 shows "x3".
        this.times.enabled = times != 1;
        this.times.text = "x" + times.ToString();
    }
}
