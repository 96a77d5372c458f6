/*
 * Sets up the quest window from the panel's child objects, links the quest page and cue item back
 * to this panel, and fills them from the shared quest manager. InitPanel starts a coroutine that
 * redraws a refresh countdown once a second. CloseWnd stops it and fires the hide animation, and
 * the panel is popped from UIMgr in the animation-end callback.
 */
using debug;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuestPanel : BasePanel
{
    QuestCueItem _questCue;
    QuestPage _questPage;
    Animator				_animator;
    Text					_activePoints;
    Text					_countDown;
	public AnimatinExt		animationExt;
	bool					_stopCountDown = false;
	IEnumerator				_countDownTick;
    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);
        _animator = panel.GetComponent<Animator>();
        animationExt = panel.GetComponent<AnimatinExt>();
        animationExt.onAniamtionEnd = () =>
        {
            SingleClass<UIMgr>.GetInstance().PopPanel();
        };

        Transform backBtn = panel.FindChild("Window/Bottom_Exit");
        backBtn.GetComponent<Button>().onClick.AddListener(CloseWnd);

        Transform cueInfo = panel.FindChild("Window/CueInfo");
        _countDown = panel.FindChild("Window/CueInfo/Label/Time").GetComponent<Text>();
        _activePoints = cueInfo.FindChild("Points").GetComponent<Text>();
        _questCue = cueInfo.GetComponent<QuestCueItem>();
        _questCue.questPanel = this;

        Transform taskPage = panel.FindChild("Window/TaskPage");
        _questPage = taskPage.GetComponent<QuestPage>();
        _questPage.questPanel = this;
        _questPage.Init(questMgr.Refresh());

		_stopCountDown = false;
		// Kept in a field so CloseWnd can stop this same enumerator.
		_countDownTick = CountDownTick();
		CoroutineRunner.RunCoroutine(_countDownTick);

        if (questMgr.cueId > 0)
        {
            CueConfig cfg = RuntimeGameConfigs.instance.cue.GetConfig(questMgr.cueId);
            _questCue.Init(cfg);
        }
    }

    public QuestManager questMgr { get { return FrontEndUserData.questManager; } }

    public override void Show(object param)
    {

    }

    public void CloseWnd()
    {
		// The flag makes CountDown return early even if one more tick runs before the coroutine
		// stops.
		_stopCountDown = true;
		CoroutineRunner.StopRun(_countDownTick);
        _animator.SetTrigger("Hide");
    }
	void CountDown()
	{
		if(_stopCountDown)
		{
			return;
		}

		int lastRefreshTime = FrontEndUserData.questManager.lastRefreshTime;

		if (lastRefreshTime > 0)
		{
			// Seconds left until one day (86400 s) after the last refresh; a refresh at 1000 with
			// server time 80000 leaves 7400.
			int timeOut = (lastRefreshTime + 24 * 3600) - LoginService.serverTime;

			if(timeOut > 0)
			{
				// One second is 10,000,000 ticks, so 3725 s becomes 1h 2m 5s. Under an hour, only
				// minutes and seconds are shown.
				System.TimeSpan ts = new System.TimeSpan(((long)timeOut) * 10000000);

				_countDown.text = RuntimeGameConfigs.instance.text.GetText(1211);

                _countDown.text += ts.Hours > 0 ? string.Format("{0}h {1}m {2}s", ts.Hours, ts.Minutes, ts.Seconds) : string.Format("{0}m {1}s", ts.Minutes, ts.Seconds);

			}
			else
			{
			}
		}
	}

	IEnumerator CountDownTick()
	{
		while (true)
		{
			CountDown();
			yield return new WaitForSeconds (1.0f);
		}
	}

}
