/*
 * Computes experience rewards for match actions from serialized per-id rows. GetExpData picks a
 * getter by action, and each getter treats its count as the id of the row to read. Rows are found
 * through an id dictionary that is built lazily. The static import lets ExpAction be named without
 * its enclosing type.
 */
using static BallOneMatch;
using System.Collections.Generic;
using UnityEngine;

public class ExpConfigTable : ScriptableObject
{
	public ExpConfig[] configs;

	private Dictionary<int, ExpConfig> _dic;

	private Dictionary<int, ExpConfig> dic
	{
		get
		{
			if (this._dic == null)
			{
				this._dic = new Dictionary<int, ExpConfig>();
				for (int i = 0; i < this.configs.Length; i++)
				{
					ExpConfig expConfig = this.configs[i];
					this._dic[expConfig.id] = expConfig;
				}
			}
			return this._dic;
		}
	}

    private ExpConfig getConfig(int id)
    {
        if (!this.dic.ContainsKey(id))
        {
            Debug.LogError(string.Format("Exp ID {0} is not exist.", id));
            return null;
        }
        return this.dic[id];
    }

	public float GetExpData(ExpAction expAction, int count)
    {
		// Any action without a case here falls through to return 0.
		switch (expAction)
        {
		case ExpAction.Combo:
			return this.GetComboData(count);
		case ExpAction.HoleInOne:
			return this.GetHoleInOne(count);
        case ExpAction.Breaic:
            // The count is ignored for this action; the clear bonus always comes from row 1.
            return this.GetClearData();
        case ExpAction.OpponentBall:
            return this.GetRivalLeftBallData(count);
        case ExpAction.OpponentFoul:
            return this.GetRivalFoulData(count);
        }
        return 0f;
    }

    public float GetClearData()
    {
        return this.getConfig(1).clear;
    }

	public float GetComboData(int count)
    {
        // A count of zero or less, or an id with no row, gives 0. For example, a combo count of 3
        // returns the combo value of row 3.
        ExpConfig expConfig = (count > 0) ? this.getConfig(count) : null;
        return (expConfig != null) ? expConfig.combo : 0f;
    }

	public float GetHoleInOne(int count)
    {
        ExpConfig expConfig = (count > 0) ? this.getConfig(count) : null;
        return (expConfig != null) ? expConfig.holeInOne : 0f;
    }

	public float GetRivalFoulData(int count)
    {
        ExpConfig expConfig = (count > 0) ? this.getConfig(count) : null;
        return (expConfig != null) ? expConfig.foul : 0f;
    }

	public float GetRivalLeftBallData(int count)
    {
        ExpConfig expConfig = (count > 0) ? this.getConfig(count) : null;
        return (expConfig != null) ? expConfig.ball : 0f;
    }
}
