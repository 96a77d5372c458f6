/*
 * Shows the rate prompt when the rate data allows it, and logs each pop, rate click and cancel as
 * analytics events. Both buttons start a fade-out. FadeOutEnd then pops the panel and, only after
 * a rewarded rate, shows the reward notice, so the notice appears after the panel is gone.
 */
using UnityEngine;
using ValtaLin;
using System.Collections.Generic;
using System;

public class RateUsPanel : MonoBehaviour {
	public UnityEngine.UI.Text description;
	Action closeCallback;
	GameMoney reward;
	RateMeData data;

	public static void Display()
	{
		RateMeData rateMeData = FrontEndUserData.rateMeData;
		if(!rateMeData.canRateMeNow)
		{
			Debug.Log("Can't rate us now.");
			return;
		}
		GameAnalytics.instance.CustomEvent("RateUs", new Dictionary<string, object>
		                       {
			{"Action", "Pop"}
		});
		RateUsPanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.EvaluationConfirmationPanel, null).panel.GetComponent<RateUsPanel>();
		// The rate data is stored on the panel after the push, and both RateMe and Close use it.
		panel.data = rateMeData;
	}

	public void RateMe()
	{
		GameAnalytics.instance.CustomEvent("RateUs", new Dictionary<string, object>
		                       {
			{"Action", "Click rate"}
		});
		Application.OpenURL("market://details?id=com.example.app");
		data.LogRated();
		if(RateMeData.isRewardRateAction)
		{
			reward = new GameMoney(RuntimeGameConfigs.instance.constant.GetConstantIntValue("RatePrize"), 0);
			GameCurrency.GetInstance().AddCurrency(reward);
			// The currency is added at once, but its notice waits for FadeOutEnd.
			closeCallback = popRewardNotify;
		}
		close();
	}

	public void Close()
	{
		GameAnalytics.instance.CustomEvent("RateUs", new Dictionary<string, object>
		                       {
			{"Action", "Click cancel"}
		});
		data.LogCancel();
		close();
	}

	public void FadeOutEnd()
	{
		SingleClass<UIMgr>.GetInstance().PopPanel();
		if(closeCallback != null)
		{
			closeCallback();
		}
	}

	void OnEnable()
	{
		string message;
		// The text shown depends on whether rating gives a reward.
		if(RateMeData.isRewardRateAction)
		{
			message = RuntimeGameConfigs.instance.text.GetText(1718);
		}
		else
		{
			message = RuntimeGameConfigs.instance.text.GetText(1712);
		}
		description.text = message;
	}

	void close()
	{
		GetComponent<Animator>().SetTrigger("FadeOut");
	}

	void popRewardNotify()
	{
		NotifyPopper.GetCurrency(reward, null);
	}
}
