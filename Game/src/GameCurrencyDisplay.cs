/*
 * Keeps the chip and gold labels in step with the currency store: it refreshes once on enable,
 * then on each update notification until disabled.
 */
using UnityEngine;

using ValtaLin;

public class GameCurrencyDisplay : MonoBehaviour {

	public UnityEngine.UI.Text chip;
	public UnityEngine.UI.Text gold;
	void OnEnable () {
		refresh();
		GameCurrency.GetInstance().updateNotify += refresh;
	}

	void OnDisable()
	{
		GameCurrency.GetInstance().updateNotify -= refresh;
	}

	void refresh()
	{
		chip.text = GameCurrency.GetInstance().chip.ToString().FormatDigit(); 
		gold.text = GameCurrency.GetInstance().gold.ToString().FormatDigit();
	}
}
