/*
 * A promotional popup that UIMgr pushes onto its panel stack. Display pushes it and calls
 * initialize, which stores the ad type and login-popup flag and turns on the matching page. The OK
 * button either starts a Facebook login or logs an analytics event and, after a half-second fade,
 * rebuilds the stack as main panel plus shop and opens the chip or gold purchase page. The exit
 * and back buttons share one guarded close path: it fades out, pops the panel and, for a
 * first-charge ad shown at login, can go on to the activity panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;


public class AdvertisePanel : MonoBehaviour {
    /// <summary>
    /// Some values share behaviour. The three chip types share chipDiscountPage and the chip shop
    /// page, and GOLD_DISCOUNT and CHARGE share the gold page. The analytics labels still differ:
    /// CHIP_PROMOTE logs "ChipDiscount" and CHARGE logs "GoldDiscount".
    /// </summary>
    public enum Type {
        FACE_BOOK_LOGIN,
        FIRST_CHARGE,
        CHIP_DISCOUNT,
        GOLD_DISCOUNT,
        CHIP_DISCOUNT_SPECIAL,
        CHARGE,
        CHIP_PROMOTE,
    }

    /// <summary>
    /// initialize activates exactly one of these pages and never deactivates any of them.
    /// </summary>
    public GameObject faceBookPage;
    public GameObject firstChargePage;
    public GameObject chipDiscountPage;
    public GameObject goldDiscountPage;

    private Type type;
    private LoginService loginService;
    private bool isLoginPopup;
    /// <summary>
    /// Set once by ClosePanel and never reset, so each instance runs closePanel at most once.
    /// </summary>
    private bool closing;


    /// <summary>
    /// initialize has to run before any button is used, because ButtonClicked and closePanel both
    /// read the stored type. isLoginPopup only has an effect on close, for FIRST_CHARGE.
    /// </summary>
    public static void Display(Type type, bool isLoginPopup = false) {
        var panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.AdvertisingPanel, null);
        var advertisePanel = panel.panel.GetComponent<AdvertisePanel>();

        advertisePanel.initialize(type, isLoginPopup);
    }

    // This function is binding to ok button.
    public void ButtonClicked() {
        switch (type) {
            case Type.FACE_BOOK_LOGIN:
                // The service is created on the first tap and reused after that. Its loginFail
                // event ends the loading indicator started below, and OnDestroy disposes it.
                if (loginService == null) {
                    loginService = new LoginService();
                    loginService.loginFail += Loading.End;
                }

                Loading.Start();
                loginService.InitiateLoginAsFacebook();
                break;

            case Type.FIRST_CHARGE:
                GameAnalytics.instance.CustomEvent ("Advertise", new Dictionary<string, object>() {
                    {"Type", "FirstCharge"}
                });
                StartCoroutine(jumpShopChipPage());
                break;

            case Type.CHIP_DISCOUNT:
            case Type.CHIP_PROMOTE:
                GameAnalytics.instance.CustomEvent ("Advertise", new Dictionary<string, object>() {
                    {"Type", "ChipDiscount"}
                });
                StartCoroutine(jumpShopChipPage());
                break;
                
            case Type.CHIP_DISCOUNT_SPECIAL:
                GameAnalytics.instance.CustomEvent ("Advertise", new Dictionary<string, object>() {
                    {"Type", "ChipDiscountSpecial"}
                });
                StartCoroutine(jumpShopChipPage());
                break;

            case Type.GOLD_DISCOUNT:
            case Type.CHARGE:
                GameAnalytics.instance.CustomEvent ("Advertise", new Dictionary<string, object>() {
                    {"Type", "GoldDiscount"}
                });
                StartCoroutine(jumpShopGoldPage());
                break;

            default:
                // Every declared enum value is handled above, so only an out-of-range cast value
                // reaches this line.
                throw new Exception("Should never here.");
        } // end switch.
    }


    // This function is binding to exit button.
    public void ClosePanel() {
        // A second tap or back press during the fade would pop a second panel.
        if (closing) return;
        closing = true;
        StartCoroutine(closePanel());
    }


    void Awake() {
        // The back button goes through ClosePanel, so it shares the closing guard with the exit
        // button.
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    void OnEnable() {
        GameSound.Play(GameSoundType.Change);	// Change to the new panel.
    }

    /// <summary>
    /// loginService is only non-null if the Facebook case ran at least once.
    /// </summary>
    void OnDestroy() {
        if (loginService != null)
        {
            loginService.Dispose();
        }
    }

    IEnumerator closePanel() {
        GameSound.Play(GameSoundType.Click);

        GetComponent<Animator>().SetTrigger("FadeOut");
        // The 0.5 s wait lets the FadeOut animation play before the panel leaves the stack.
        yield return new WaitForSeconds(0.5f);

        SingleClass<UIMgr>.GetInstance().PopPanel();

        // The activity panel opens after the pop, and only when a current activity config exists.
        if (isLoginPopup && type == Type.FIRST_CHARGE && ActivityPanel.GetCurrActivityConfig() != null) {
            ActivityPanel.Show(null);
        }
    }

    /// <summary>
    /// This path does not pop the panel. It clears the whole stack and pushes MainPanel before
    /// ShopPanel, so the shop sits on top of the main panel.
    /// </summary>
    IEnumerator jumpShopChipPage() {
        GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.5f);

        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null);

        var panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null);
        var shop = panel.panel.GetComponent<ShopPanel>();

        shop.GoToBuyChipPage();
    }

    /// <summary>
    /// Same stack rebuild as jumpShopChipPage, but it ends on the gold purchase page.
    /// </summary>
    IEnumerator jumpShopGoldPage() {
        GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.5f);

        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null);

        var panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null);
        var shop = panel.panel.GetComponent<ShopPanel>();

        shop.GoToBuyGoldPage();
    }


    /// <summary>
    /// Throws on an unknown type after the fields have already been assigned.
    /// </summary>
    private void initialize(Type type, bool isLoginPopup) {
        this.type = type;
        this.isLoginPopup = isLoginPopup;

        switch (type) {
            case Type.FACE_BOOK_LOGIN:
                faceBookPage.SetActive(true);
                break;

            case Type.FIRST_CHARGE:
                firstChargePage.SetActive(true);
                break;

            case Type.CHIP_DISCOUNT:
            case Type.CHIP_PROMOTE:
            case Type.CHIP_DISCOUNT_SPECIAL:
                chipDiscountPage.SetActive(true);
                break;

            case Type.GOLD_DISCOUNT:
            case Type.CHARGE:
                goldDiscountPage.SetActive(true);
                break;

            default:
                throw new Exception("Unknown advertise type");
        }
    }

}
