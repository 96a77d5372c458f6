/*
 * Runs the rolling advert strip on the main panel. OnEnable picks which adverts apply to the
 * player, stores their RectTransforms in rollAds and starts adRolling. adRolling slides the strip
 * one slot left every eight seconds and wraps the leading advert to the end. Each click handler
 * opens its offer only when MainPanel.TutorialCanOpenUI reports no tutorial running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

public class MainPanelAdvertise : MonoBehaviour {
    public GameObject firstChargeAd;
    public GameObject facebookAd;
    public GameObject chipAd;
    public GameObject goldAd;
    public GameObject activityAd;

    /// <summary>
    /// Spacing between slots, which is also the distance the strip moves on each step.
    /// </summary>
    private const float AD_WIDTH = 392.7f;
    private const float ONE_MOVE_TIME = 8;
    private List<RectTransform> rollAds;
    private Coroutine adRollingCoroutine;

    public void ClickFacebookAd() {
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        if (mainPanel.TutorialCanOpenUI()) {
            AdvertisePanel.Display(AdvertisePanel.Type.FACE_BOOK_LOGIN);
        }
    }

    public void ClickFirstChargeAd() {
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        if (mainPanel.TutorialCanOpenUI()) {
            AdvertisePanel.Display(AdvertisePanel.Type.FIRST_CHARGE);
        }
    }

    public void ClickChipAd() {
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        if (mainPanel.TutorialCanOpenUI()) {
            AdvertisePanel.Display(AdvertisePanel.Type.CHIP_DISCOUNT);
        }
    }

    public void ClickGoldAd() {
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        if (mainPanel.TutorialCanOpenUI()) {
            AdvertisePanel.Display(AdvertisePanel.Type.GOLD_DISCOUNT);
        }
    }

    public void ClickActivity() {
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        if (mainPanel.TutorialCanOpenUI()) {
            ActivityPanel.Show();
        }
    }

    /// <summary>
    /// rollAds is rebuilt on every enable, so the strip follows the current charge, Facebook and
    /// activity state; chip and gold adverts are always included.
    /// </summary>
    void OnEnable() {
        rollAds = new List<RectTransform>();
        if (FrontEndUserData.chargedPlayer) {
            firstChargeAd.SetActive(false);
        } else {
            rollAds.Add(firstChargeAd.GetComponent<RectTransform>());
        }

        if (FB.IsLoggedIn) {
            facebookAd.SetActive(false);
        } else {
            facebookAd.SetActive(true);
            rollAds.Add(facebookAd.GetComponent<RectTransform>());
        }

        rollAds.Add(chipAd.GetComponent<RectTransform>());
        rollAds.Add(goldAd.GetComponent<RectTransform>());
        if (ActivityPanel.GetCurrActivityConfig() != null) {
            activityAd.SetActive(true);
            rollAds.Add(activityAd.GetComponent<RectTransform>());
        } else {
            activityAd.SetActive(false);
        }

        adRollingCoroutine = StartCoroutine(adRolling());
    }

    /// <summary>
    /// Lays the adverts out at i * AD_WIDTH, then every ONE_MOVE_TIME seconds tweens each one
    /// AD_WIDTH to the left over 0.5 s. The advert within 10 of x = 0 slides off to the left and
    /// jumps to the last slot when its tween completes. With four adverts at 0, 392.7, 785.4 and
    /// 1178.1, the first goes to -392.7 and then to 1178.1.
    /// </summary>
    private IEnumerator adRolling() {
        WaitForSeconds wait = new WaitForSeconds(ONE_MOVE_TIME);

        int i = 0;
        while (i < rollAds.Count) {
            rollAds[i].anchoredPosition = new Vector2(i * AD_WIDTH, 2.7f);
            i ++;
        }

        while (true) {
            yield return wait;
            Vector2 offset = Vector2.left * AD_WIDTH;

            foreach (RectTransform rt in rollAds) {
                var newPos = rt.anchoredPosition + offset;
                if (Mathf.Abs(rt.anchoredPosition.x) > 10.0f) {
                    rt.DOAnchorPos(newPos, 0.5f).SetEase(Ease.OutQuad);
                } else {
                    RectTransform resetRT = rt;
                    rt.DOAnchorPos(newPos, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
                        resetRT.anchoredPosition = new Vector2((rollAds.Count-1) * AD_WIDTH, resetRT.anchoredPosition.y);
                    });
                }
            }
        }
    }

}
