/// <summary>
/// Level experience row with a static comparison that sorts rows by id and can be passed as a
/// Comparison delegate.
/// </summary>
[System.Serializable]
public class LevelExpConfig
{
    public int id;
    public int exp;
    public int prizeGold;

    public static int LevelAscending(LevelExpConfig left, LevelExpConfig right)
    {
        // A null row sorts before any row, and two nulls compare as equal.
        if(left == null && right == null)
        {
            return 0;
        }
        else if(left == null)
        {
            return -1;
        }
        else if(right == null)
        {
            return 1;
        }
        else
        {
            return left.id.CompareTo(right.id);
        }
    }
}
