/*
 * Scroller cell for one portrait type, with three states: buyable, owned but not in use, and in
 * use. refreshUI reloads the config, images, cost and state from PortraitManager, then shows only
 * the matching mark, button and price widgets. It runs on Initialize, on enable, and whenever the
 * custom-data update response arrives while the cell is enabled. Buy and Use change data through
 * the managers but do not redraw the cell themselves.
 */
using EnhancedUI.EnhancedScroller;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.UI;

public class ShopPortraitItem : EnhancedScrollerCellView
{
    public GameObject usingMark;
    public GameObject useButton;
    public GameObject buyButton;
    public GameObject[] priceStuff;

    public Image portraitImageA;
    public Image portraitImageB;

    public Image costIcon;
    public Text costNumber;

    public Text nameText;
    public Text description;

    public Sprite chipSprite;
    public Sprite goldSprite;

    public SpriteCollection portraitSprites;

    public AudioSource buySound;

    private PortraitType type;
    private State state;
    private PortraitConfig config;

    public void Initialize(PortraitType type)
    {        
        this.type = type;
        refreshUI();
    }

    public void Buy()
    {
        // Buy is valid only in the BUY state set by the last refreshUI. Any other state throws.
        if (state != State.BUY)
            throw new System.InvalidOperationException("Should never here.");
        if (GameCurrency.GetInstance().HaveEnoughCurrency(config.cost))
        {
            GameCurrency.GetInstance().UseCurrency(config.cost);
            DeductMoney.Display(config.cost);
            FrontEndUserData.portraitManager.SetPurchase(type);
            CelebratePanel.PurchasePortrait(type);
            buySound.Play();
			GameAnalytics.instance.CustomEvent("Buying", new System.Collections.Generic.Dictionary<string, object>
				{
					{"product","portrait "+type.ToString()}
				});
        }
        else
        {
            Debug.Log("Currency not enough.");
            // On a shortfall, the handler matching the cost's money type is called. Any other
            // money type gets no handler call.
            if (config.cost.moneyType == GameMoney.MoneyType.CHIP)
            {
                CurrencyNotEnoughHandler.ChipNotEnough();
            }
            else if (config.cost.moneyType == GameMoney.MoneyType.GOLD)
            {
                CurrencyNotEnoughHandler.GoldNotEnough();
            }
        }
    }

    public void Use()
    {
        // Use is valid only for an owned portrait that is not the one currently in use.
        if (state != State.USE)
            throw new System.InvalidOperationException("Should never here.");
        GameSound.Play(GameSoundType.Tap);
        FrontEndUserData.portraitManager.UsePortrait(type);
    }

    private void OnEnable()
    {
        refreshUI();
        // The handler is added on enable and removed on disable, so only enabled cells redraw when
        // a custom-data response arrives.
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += userCustomDataChanged;
    }

    private void OnDisable()
    {
		PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler -= userCustomDataChanged;
    }

	/// <summary>
	/// The error code and data are ignored; any response triggers a full redraw.
	/// </summary>
	private void userCustomDataChanged(int errorCode, NewCustomData meta) { refreshUI(); }

    private void refreshUI()
    {
        PortraitConfigTable configTable = RuntimeGameConfigs.instance.portrait;
        config = configTable.GetConfig(type);

        portraitImageA.sprite = portraitSprites.GetSpriteByName(config.image1Name);
        portraitImageB.sprite = portraitSprites.GetSpriteByName(config.image2Name);

        //show costs
        switch (config.cost.moneyType)
        {
            case GameMoney.MoneyType.CHIP:
                costIcon.sprite = chipSprite;
                break;
            case GameMoney.MoneyType.GOLD:
                costIcon.sprite = goldSprite;
                break;
            default:
                // Only chip or gold costs can be displayed; any other money type throws here.
                throw new System.Exception("Not support multiple type cost.");
        }
        costNumber.text = Util.FormatDigit(config.cost.amount.ToString());

        nameText.text = config.displayName;
        description.text = config.displayName;

        //judge state;
        PortraitManager mgr = FrontEndUserData.portraitManager;
        if (mgr.IsPurchased(type))
        {
            // An owned portrait is USING when it matches usingPortrait and USE otherwise. Every
            // unowned portrait is BUY.
            state = mgr.usingPortrait == type ? State.USING : State.USE;
        }
        else
        {
            state = State.BUY;
        }

        usingMark.SetActive(state == State.USING);
        useButton.SetActive(state == State.USE);
        buyButton.SetActive(state == State.BUY);
        foreach(GameObject o in priceStuff)
        {
            o.SetActive(state == State.BUY);
        }
    }

    private enum State
    {
        BUY,//pricing
        USE,//available, not using
        USING,//must be available, using.
    }
}
