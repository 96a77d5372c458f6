/*
 * Drives one cue row in the shop scroller. Initialize stores the cue config and its cost and calls
 * refreshUI. refreshUI derives a state (buy, use, in use, locked) from the cue and quest managers
 * and toggles the buttons, price, stats and bonus labels to match. Buy and Use change the cue
 * manager, then save it through a UserCustomDataSetter, and the manager's update event calls
 * refreshUI again while the row is enabled. A coroutine started on enable checks once a second
 * whether to show the gift countdown, the quest time-limit countdown or nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using PVPSdk;
using ValtaLin;
using System.Collections.Generic;

public class ShopCueItem : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
{
	public GameObject buyButton;
	public GameObject useButton;
	public GameObject usingMark;
	public GameObject price;
	public GameObject bgHighLight;
	public UnityEngine.UI.Text nameText;
	public UnityEngine.UI.Text lockedMark;
    public UnityEngine.UI.Text countDown;
    public UnityEngine.UI.Text[] priceText;
	public UIParameter force;
	public UIParameter spin;
	public UIParameter aim;
	public UnityEngine.UI.Image cueImg;
	public UnityEngine.UI.Image qualityImg;
	public UnityEngine.UI.Image[] priceIcon;
	public Sprite goldSprite;
	public Sprite chipSprite;
	public SpriteCollection cueSprites;
	public SpriteCollection qualitySprites;
	public AudioSource buySound;
	public GameObject lockObj;

    public UnityEngine.UI.Text expText;
    public UnityEngine.UI.Text prizeText;

    /// <summary>
    /// Set only by refreshUI; Use requires it to be USE.
    /// </summary>
    State state;


	CueConfig cueConfig;
	GameMoney cost;

    public void Initialize(CueConfig cueConfig, bool isRecommend = false)
	{
		this.cueConfig = cueConfig;
        // Holds both the chip and gold prices from config, and the money type it reports picks the
        // shortage handler in Buy.
        cost = new GameMoney( cueConfig.chip, cueConfig.gold);
        refreshUI();
        bgHighLight.SetActive(isRecommend);

        // A gift cue not yet bought shows its countdown right away rather than waiting for the
        // coroutine.
        if (cueConfig.id == FrontEndUserData.cueManager.GetGiveCue() 
            && !FrontEndUserData.cueManager.IsCueAlreadyBought(cueConfig.id))
        {
            //Display countdown who's given cue.
            ShowCountDownText();
        }
    }

    public void Buy()
    {
        // Locked or already-owned cues are ignored without any message.
        if (!CueManager.IsCueUnlocked(cueConfig.id)
            || FrontEndUserData.cueManager.IsCueAlreadyBought(cueConfig.id))
        {
            return;
        }
        if (GameCurrency.GetInstance().HaveEnoughCurrency(cost))
        {
            GameCurrency.GetInstance().UseCurrency(cost);
            DeductMoney.Display(cost);
        }
        else
        {
            Debug.Log("Currency not enough, cant' buy this cue.");
            // On a shortage nothing is charged, and the player is routed by the cost's money type.
            if (cost.moneyType == GameMoney.MoneyType.CHIP)
            {
                CurrencyNotEnoughHandler.ChipNotEnough();
            }
            else if (cost.moneyType == GameMoney.MoneyType.GOLD)
            {
                CurrencyNotEnoughHandler.GoldNotEnough();
            }
            return;
        }
        buySound.Play();
        // The cue is marked bought first, then the whole cue manager is written between BeginSet
        // and EndSet.
        FrontEndUserData.cueManager.SetCueBought(cueConfig.id);
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		setter.BeginSet();
		setter.cueManager = FrontEndUserData.cueManager;
		setter.EndSet();
		NotifyPopper.PurchaseCue(cueConfig);
		// Counts one cue purchase toward buy quests.
		FrontEndUserData.questManager.Increment(QuestType.Buy, 1, BuyType.Cue, -1, -1);
		GameAnalytics.instance.CustomEvent("Buying", new Dictionary<string, object>
		                       {
			{"product", cueConfig.name}
		});

    }

	public void Use()
	{
		// Only the USE state passes; calling this for a cue already in use, buyable or locked
		// throws.
		if(state != State.USE)
		{
			throw new System.InvalidOperationException("Cue state can't use.");
		}
		FrontEndUserData.cueManager.ChangeCurrentCue(cueConfig.id);
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		setter.BeginSet();
		setter.cueManager = FrontEndUserData.cueManager;
		setter.EndSet();

        // If a PvP panel is found, it is told about the new cue.
        PvPPanel panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (panel != null)
            panel.ShowCurrCue(cueConfig.id);
	}

	void OnEnable()
	{
		// refreshUI needs cueConfig, so Initialize must have run before the manager raises an
		// update.
		FrontEndUserData.cueManager.updateEvent += refreshUI;
        StartCoroutine(GiveCueCountDown());
	}

	void OnDisable()
	{
		
		FrontEndUserData.cueManager.updateEvent -= refreshUI;
	}

    IEnumerator GiveCueCountDown()
    {
        // Runs until the object is deactivated, re-checking every second so the label tracks
        // server time. The gift countdown wins over the quest limit; with neither, the label is
        // hidden.
        while (true)
        {
            if (cueConfig != null
                && cueConfig.id == FrontEndUserData.cueManager.GetGiveCue()
                && !FrontEndUserData.cueManager.IsCueAlreadyBought(cueConfig.id))
            {
                ShowCountDownText();
            }
            else if (cueConfig != null
                && FrontEndUserData.questManager.HaveTakenCue(cueConfig.id))
            {
                ShowLimitCountDownText();
            }
            else
            {
                countDown.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(1);
        }
    }

	void ShowCountDownText()
	{
        countDown.gameObject.SetActive(true);
        // CueLimit is in days and is turned into seconds. With 3 it gives 259200, and a giveTime
        // 100000 seconds before serverTime leaves 159200 seconds, shown as 1d 20h 13m 20s.
        int cueDays = (RuntimeGameConfigs.instance.constant.GetConstantIntValue("CueLimit")) * 24 * 3600;
        int cueLeftSeconds = FrontEndUserData.cueManager.giveTime + cueDays - LoginService.serverTime;
        // At zero or below, the label keeps its last text.
        if (cueLeftSeconds > 0)
        {
            TimeSpan t = new TimeSpan(TimeSpan.TicksPerSecond * cueLeftSeconds);
            countDown.text = RuntimeGameConfigs.instance.text.GetText(2007);
            // Days show only when non-zero, and hours only when days or hours are non-zero;
            // minutes and seconds always show.
            countDown.text += t.Days > 0 ?
            string.Format("{0}d {1}h {2}m {3}s", t.Days, t.Hours, t.Minutes, t.Seconds) :
            t.Hours > 0 ?
            string.Format("{0}h {1}m {2}s", t.Hours, t.Minutes, t.Seconds) :
            string.Format("{0}m {1}s", t.Minutes, t.Seconds);
        }
	}

    void ShowLimitCountDownText()
    {
        QuestCueInfo cueInfo = RuntimeGameConfigs.instance.questConfig.GetQuestCueFromCueId(cueConfig.id);
        // A use time above zero starts a countdown from that time plus the quest's hour limit;
        // otherwise the full limit is shown with a different text.
        int cueTime = FrontEndUserData.cueManager.GetUseTime(cueConfig.id);
        if (cueTime > 0)
        {
            countDown.gameObject.SetActive(true);
            int cueLeftSeconds = (cueTime + (cueInfo.timeLimitHour * 3600)) - LoginService.serverTime;
            if (cueLeftSeconds > 0)
            {
                TimeSpan t = new TimeSpan(TimeSpan.TicksPerSecond * cueLeftSeconds);
                countDown.text = RuntimeGameConfigs.instance.text.GetText(2007);
                countDown.text += t.Days > 0 ?
                string.Format("{0}d {1}h {2}m {3}s", t.Days, t.Hours, t.Minutes, t.Seconds) :
                t.Hours > 0 ?
                string.Format("{0}h {1}m {2}s", t.Hours, t.Minutes, t.Seconds) :
                string.Format("{0}m {1}s", t.Minutes, t.Seconds);
            }
            else
            {
                // When the limit runs out, the taken cue is removed. If the cue is on the shop's
                // not-display list, a shop panel is pushed and whichever cue page is active is
                // refreshed.
                FrontEndUserData.questManager.RemoveTakenQue(cueConfig.id);
                if (NotIsShowInShopList(cueConfig.id))
                {
                    ShopPanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
                    if (panel.cuePage.activeSelf)
                        panel.cuePage.GetComponent<ShopCuePage>().Refresh();
                    if (panel.goldCuePage.activeSelf)
                        panel.goldCuePage.GetComponent<ShopGoldCuePage>().Refresh();
                }
            }
        }
        else
        {
            countDown.gameObject.SetActive(true);

            // These reduce to timeLimitHour hours with zero minutes and seconds; 30 hours becomes
            // 1d 6h 0m 0s because TimeSpan carries hours into days.
            int hour = (cueInfo.timeLimitHour * 3600) / 3600;
            int min = (cueInfo.timeLimitHour * 3600) % (3600) / 60 ;
            int sec = (cueInfo.timeLimitHour * 3600) % (3600) % 60;
            TimeSpan t = new TimeSpan(hour,min,sec);
            countDown.text = RuntimeGameConfigs.instance.text.GetText(1269);
            countDown.text += t.Days > 0 ?
                string.Format("{0}d {1}h {2}m {3}s", t.Days, t.Hours, t.Minutes, t.Seconds) :
                t.Hours > 0 ?
                string.Format("{0}h {1}m {2}s", t.Hours, t.Minutes, t.Seconds) :
                string.Format("{0}m {1}s", t.Minutes, t.Seconds);
        }
    }

    bool NotIsShowInShopList(int cueId)
    {
        // A linear scan that returns true when the id is in the config's not-display list.
        List<CueConfig> cueConfig =  RuntimeGameConfigs.instance.cue.GetShopNotDisplayList();
        for(int i =0;i<cueConfig.Count;i++)
        {
            CueConfig con = cueConfig[i];
            if(con.id == cueId)
            {
                return true;
            }
        }
        return false;
    }

    void cueManagerUpdated()
    {
        refreshUI();
    }


	void refreshUI()
	{
        int giveCueId = FrontEndUserData.cueManager.GetGiveCue();
        // Owned, gifted or quest-taken cues are usable, shown as USING when they are the current
        // cue. Otherwise unlocked cues can be bought and the rest are locked.
        if (FrontEndUserData.cueManager.IsCueAlreadyBought(cueConfig.id)
            || giveCueId == cueConfig.id
            || FrontEndUserData.questManager.HaveTakenCue(cueConfig.id))
        {
			state = FrontEndUserData.cueManager.usingCue == cueConfig.id ? State.USING : State.USE;
        }
        else if(CueManager.IsCueUnlocked(cueConfig.id))
		{
			state = State.BUY;
		}
		else
		{
			state = State.LOCKED;
		}
		buyButton.SetActive(state == State.BUY);
		price.SetActive(state == State.BUY);
        

        useButton.SetActive(state == State.USE);
		usingMark.SetActive(state == State.USING);
		lockObj.SetActive(state == State.LOCKED);

		nameText.text = cueConfig.displayName;
		cueImg.sprite = cueSprites.GetSpriteByName(cueConfig.spriteName);
		force.ChangeParameterLevel(cueConfig.forceLevel);
		spin.ChangeParameterLevel(cueConfig.spinLevel);
		aim.ChangeParameterLevel(cueConfig.aimLevel);
        // A gold price of zero means the cue is priced in chips; any gold price wins over a chip
        // price.
        if (cueConfig.gold == 0)
        {
            foreach (var item in priceText)
            {
                item.text = cueConfig.chip.ToString().FormatDigit();
            }
            foreach (var item in priceIcon)
            {
                item.sprite = chipSprite;
            }
        }
        else
        {
            foreach (var item in priceText)
            {
                item.text = cueConfig.gold.ToString().FormatDigit();
            }
            foreach (var item in priceIcon)
            {
                item.sprite = goldSprite;
            }
        }
		qualityImg.sprite = getQualitySprite(cueConfig.quality);
		// The label text comes first, then the level number.
		lockedMark.text = string.Format("{1} {0}", cueConfig.level, RuntimeGameConfigs.instance.text.GetText(1065));
		string extraColor = "<color=#FF27B1FF>";
        // expText shows unless both bonuses are zero, and prizeText only when both are set. A
        // prize-only cue puts its prize in expText, wrapped in a colour tag.
        expText.enabled = !(cueConfig.exp == 0 && cueConfig.prize == 0);
        prizeText.enabled = cueConfig.exp != 0 && cueConfig.prize != 0;
        
        if (cueConfig.exp != 0 && cueConfig.prize != 0)
        {
            expText.text = string.Format("{1} + {0}%", cueConfig.exp, RuntimeGameConfigs.instance.text.GetText(1196));
            prizeText.text = string.Format("{1} + {0}%", cueConfig.prize, RuntimeGameConfigs.instance.text.GetText(1196));
        }
        else if(cueConfig.exp  != 0 && cueConfig.prize == 0)
        {
            expText.text = string.Format("{1} + {0}%", cueConfig.exp, RuntimeGameConfigs.instance.text.GetText(1196));
        }
        else if(cueConfig.exp == 0 && cueConfig.prize != 0)
        {
            expText.text = string.Format("{0}{2} + {1}%</color>",
                                        extraColor,
                                        cueConfig.prize, RuntimeGameConfigs.instance.text.GetText(1196));
        }
	}

	Sprite getQualitySprite(string qualityName)
	{
		// Quality is the third part of a sprite name split on '_' and '-', so a name like a_b-gold
		// matches quality gold. Every sprite needs at least three parts, and no match throws.
		foreach(Sprite sprite in qualitySprites.sprites)
		{
			string[] stringArr = sprite.name.Split('_', '-');
			if(qualityName.Equals(stringArr[2]))
			{
				return sprite;
			}
		}
		throw new System.Exception(string.Format("Couldn't find qulity level {0}'s sprite.", qualityName));
	}

	enum State
	{
		BUY, USE, USING, LOCKED
	}
}
