/*
 * Resolves spin rewards by id and draws a spin result from a weighted group built from each
 * config's id and probability. The group is created on the first DoSpin and reused afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SpinConfig
{
    public int id;
    public int chip;
    public int gold;
    public int probability;
    public string image;

    public int GetMoney()
    {
        // Chip takes precedence; gold is returned when chip is zero or less.
        return chip > 0 ? chip : gold;
    }
}

public class SpinConfigTable : ScriptableObject
{
    public SpinConfig[] configs;

    public Dictionary<int, SpinConfig> _dic;

    private Dictionary<int, SpinConfig> dic {
        get {
            if (_dic == null) {
                _dic = new Dictionary<int, SpinConfig>();
                for (int i = 0; i < configs.Length; i++)
                {
                    _dic[configs[i].id] = configs[i];
                }
            }
            return _dic;
        }
    }

    public SpinConfig GetSpinConfig(int id)
    {
        if (!dic.ContainsKey(id))
        {
            Debug.LogError("spin config not exit id = " + id);
            return null;
        }
        return dic[id];
    }

    private RandomGroup spinTable;

    public int DoSpin()
    {
        if (spinTable == null) InitSpinProbability();
        // Each spin, including the first, advances the spin quest by one.
        FrontEndUserData.questManager.Increment(QuestType.Spin, 1);
        return spinTable.random - 1;
    }
    
    private void InitSpinProbability()
    {
        // Reseeds Unity's global random generator; the unchecked cast keeps only the low 32 bits
        // of the long tick count.
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        spinTable = new RandomGroup();
        for (int i = 0; i < configs.Length; ++i)
        {
            spinTable.AddNumber(configs[i].id, configs[i].probability);
        }
    }
}
