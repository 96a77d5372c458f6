/*
 * On enable, shows one set of objects when the current share reward amount is above zero and the
 * other set otherwise; with no reward the label reads +0.
 */
using UnityEngine;
using ValtaLin;
using PVPSdk;

public class ShareButtonDisplay : MonoBehaviour {
	public GameObject[] haveRewardObjects;
	public GameObject[] noRewardObjects;
	public UnityEngine.UI.Text rewardNumber;

	void OnEnable()
	{
		GameMoney reward = ShareSystem.instance.shareRewardObject.GetCurrentReward();
		bool haveReward = reward.amount > 0;
		foreach(GameObject go in haveRewardObjects)
		{
			go.SetActive(haveReward);
		}
		foreach(GameObject go in noRewardObjects)
		{
			go.SetActive(!haveReward);
		}
		rewardNumber.text = string.Format("+{0}", reward.amount);
	}
}
