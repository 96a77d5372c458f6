using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wheel of fortune: one free spin per period (WheelSpin). The prize is drawn by the spin table,
/// the wheel turns to it, then it is paid once, through the video boost when one applies. Closing
/// goes back to the lobby, which was popped to open the wheel.
/// </summary>
public class WheelSpinPanel : MonoBehaviour
{
    public Transform wheel;
    public Button spinButton;
    public float spinTime = 3f;

    // Set when the wheel opened by itself at login: it then closes by itself after the prize.
    public bool loginAutoPopup;

    private bool spinning;
    private bool closing;

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    void OnEnable()
    {
        refresh();
    }

    public void Spin()
    {
        if (spinning || closing || !WheelSpin.UseFreeSpin())
        {
            return;
        }

        spinning = true;
        refresh();
        GameSound.Play(GameSoundType.Rolling);

        SpinConfigTable table = RuntimeGameConfigs.instance.spin;
        int slot = table.DoSpin();
        SpinConfig config = table.GetSpinConfig(slot + 1);
        GameMoney reward = config.chip > 0 ? new GameMoney(config.chip, 0) : new GameMoney(0, config.gold);

        StartCoroutine(turnWheel(slot, table.configs.Length, reward));
    }

    public void ClosePanel()
    {
        if (spinning || closing)
        {
            return;
        }
        StartCoroutine(closePanel());
    }

    IEnumerator turnWheel(int slot, int slotCount, GameMoney reward)
    {
        // Three full turns, then stop with the drawn slot at the top.
        float target = 3 * 360f + slot * 360f / slotCount;
        float time = 0;
        while (wheel != null && time < spinTime)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp01(time / spinTime);
            float angle = target * (1 - (1 - t) * (1 - t));
            wheel.localRotation = Quaternion.AngleAxis(-angle, new Vector3(0f, 0f, 1f));
            yield return null;
        }

        if (FreeSpinRewardBoost.CanBoost(reward))
        {
            FreeSpinRewardBoost.DoBoost(reward, rewardTaken);
        }
        else
        {
            GameCurrency.GetInstance().AddCurrency(reward);
            RewardPanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.WheelSpinRewardPanel).panel.GetComponent<RewardPanel>();
            panel.DisplayReward(reward);
            panel.ShowAdvertise();
            panel.closeCallback = rewardTaken;
        }
    }

    void rewardTaken()
    {
        spinning = false;
        if (this == null)
        {
            return;
        }
        refresh();
        if (loginAutoPopup)
        {
            ClosePanel();
        }
    }

    void refresh()
    {
        if (spinButton != null)
        {
            spinButton.interactable = !spinning && WheelSpin.HaveFreeSpin();
        }
    }

    IEnumerator closePanel()
    {
        closing = true;
        GameSound.Play(GameSoundType.Click);
        GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.5f);

        SingleClass<UIMgr>.GetInstance().PopPanel();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);
    }
}
