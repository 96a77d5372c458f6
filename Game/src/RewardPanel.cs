using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a reward that has already been paid (the wheel's prize). Closing pops the panel and then
/// runs closeCallback.
/// </summary>
public class RewardPanel : MonoBehaviour
{
    public Text rewardNumber;
    public Image rewardIcon;
    public Sprite chipSprite, goldSprite;
    public GameObject advertise;

    public Action closeCallback;

    private bool closing;

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    public void DisplayReward(GameMoney reward)
    {
        rewardNumber.text = Util.FormatDigit(reward.amount.ToString());
        rewardIcon.sprite = reward.moneyType == GameMoney.MoneyType.GOLD ? goldSprite : chipSprite;
        GameSound.Play(GameSoundType.ChipBomb);
    }

    /// <summary>
    /// Offers the first-charge deal to players who never paid.
    /// </summary>
    public void ShowAdvertise()
    {
        advertise.SetActive(!FrontEndUserData.chargedPlayer);
    }

    // Bound to the advertise banner.
    public void ClickAdvertise()
    {
        if (closing) return;
        StartCoroutine(closePanel(() => AdvertisePanel.Display(AdvertisePanel.Type.FIRST_CHARGE)));
    }

    public void ClosePanel()
    {
        if (closing) return;
        StartCoroutine(closePanel(null));
    }

    IEnumerator closePanel(Action then)
    {
        closing = true;
        GameSound.Play(GameSoundType.Click);
        GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.5f);

        // Read before the pop destroys this panel.
        Action callback = closeCallback;
        SingleClass<UIMgr>.GetInstance().PopPanel();
        if (callback != null)
        {
            callback();
        }
        if (then != null)
        {
            then();
        }
    }
}
