/*
 * On enable, fills each info text from consecutive text-table entries starting at 1751, and plays
 * the window's out animation when closed.
 */
using UnityEngine;
using ValtaLin;


public class CueInfo : MonoBehaviour {
	public enum CueProperty{Force, Spin, Aim, Time, Exp, Prize}
	public UnityEngine.UI.Text[] infoArr;
	void OnEnable()
	{
		if(infoArr == null || infoArr.Length == 0)
		{
			return;
		}
		TextConfigTable table = RuntimeGameConfigs.instance.text;
		for(int i = 0 ;i < infoArr.Length; i++)
		{
			infoArr[i].text = table.GetText(1751 + i);
		}
	}

	public void ClickClose()
	{
		Debug.Log("click close");
		gameObject.GetComponent<Animator>().Play("Anim_Window-Out");
	}
}
