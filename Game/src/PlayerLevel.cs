/// <summary>
/// Derives progress within the current level from a cumulative experience total, treating
/// GetExpByLevel(n) as the total needed to finish level n. For example, level 3 with totalExp 250,
/// where levels 2 and 3 need 200 and 300, gives currentExp 50 and expPercentage 0.5.
/// </summary>
public class PlayerLevel {
	public int level;
	public int totalExp;

    private LevelExpConfigTable configData;

	public PlayerLevel(int level, int totalExp, LevelExpConfigTable configData) {
		this.level = level;
		this.totalExp = totalExp;
        this.configData = configData;
	}

    public int currentExp {
        get {
            if (level <= 1) {
                return totalExp;
            } else {
                return totalExp - configData.GetExpByLevel(level - 1);
            }
        }
    }

    public float expPercentage {
        get {
            if (level <= 1) {
                return (float)currentExp / configData.GetExpByLevel(level);
            } else {
                return (float)currentExp / (configData.GetExpByLevel(level) - configData.GetExpByLevel(level - 1));
            }
        }
    }

    public int needTotalExp {
        get {
            return configData.GetExpByLevel(level);
        }
    }
}
