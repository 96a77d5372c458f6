using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free chips, by the rule the lobby's badge (MainPanel.CheckFreeChip) announces: the timed chips are due
/// when more than FreeChipsLimit seconds have passed since piggybankTime, and a rewarded video pays the
/// same amount whenever one is available. Shows the time left until the next timed chips.
/// </summary>
public class FreeChipPanel : MonoBehaviour
{
    public Text chipNumber;
    public Button collectButton;
    public Button videoButton;
    public Text leftTimeText;

    private bool waitingVideo;

    /// <summary>
    /// The chips of one collection, the constant a friend's gift sends as well.
    /// </summary>
    public static GameMoney freeChips
    {
        get { return new GameMoney(RuntimeGameConfigs.instance.constant.GetConstantIntValue("SendChips"), 0); }
    }

    /// <summary>
    /// Seconds until the timed chips are due; below 0 once they are.
    /// </summary>
    public static int leftSeconds
    {
        get
        {
            int interval = RuntimeGameConfigs.instance.constant.GetConstantIntValue("FreeChipsLimit");
            return interval - (LoginService.serverTime - FrontEndUserData.piggybankTime);
        }
    }

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
        collectButton.onClick.AddListener(Collect);
        videoButton.onClick.AddListener(WatchVideo);
        chipNumber.text = Util.FormatDigit(freeChips.chip.ToString());
    }

    void OnEnable()
    {
        SDKIntergration.rewardVideoEnd += rewardVideoEnd;
        StartCoroutine(refresh());
    }

    void OnDisable()
    {
        SDKIntergration.rewardVideoEnd -= rewardVideoEnd;
    }

    /// <summary>
    /// Pays the timed chips when they are due and starts the next period from now.
    /// </summary>
    public void Collect()
    {
        if (leftSeconds >= 0)
        {
            return;
        }
        FrontEndUserData.piggybankTime = LoginService.serverTime;
        pay();
    }

    /// <summary>
    /// The video's chips are paid when it has played to its end.
    /// </summary>
    public void WatchVideo()
    {
        if (waitingVideo || !SDKIntergration.haveVideo)
        {
            return;
        }
        waitingVideo = true;
        SDKIntergration.PlayVideo();
    }

    public void ClosePanel()
    {
        GameSound.Play(GameSoundType.Click);
        SingleClass<UIMgr>.GetInstance().PopPanel();
    }

    private void rewardVideoEnd()
    {
        if (!waitingVideo)
        {
            return;
        }
        waitingVideo = false;
        pay();
    }

    private void pay()
    {
        GameCurrency.GetInstance().AddCurrency(freeChips);
        GameSound.Play(GameSoundType.ChipBomb);
        showState();
    }

    private IEnumerator refresh()
    {
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while (true)
        {
            showState();
            yield return wait;
        }
    }

    private void showState()
    {
        int left = leftSeconds;
        collectButton.gameObject.SetActive(left < 0);
        leftTimeText.gameObject.SetActive(left >= 0);
        TimeSpan time = TimeSpan.FromSeconds(Mathf.Max(left, 0));
        leftTimeText.text = string.Format("{0}h {1}m {2}s", (int)time.TotalHours, time.Minutes, time.Seconds);
        videoButton.gameObject.SetActive(SDKIntergration.haveVideo);
    }
}
