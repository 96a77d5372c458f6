/*
 * Scene component whose last-awakened instance is kept statically, serving the table prefab and
 * ball prefabs matched by name "Ball{index}"; a missing name throws.
 */
using UnityEngine;

public class MatchResourceReference : MonoBehaviour
{
    public static MatchResourceReference instance;

    public Object table;
    public Object[] balls;
    
    public Object GetTablePrefab()
    {
        return table;
    }

    public Object GetBallPrefab(int index)
    {
        string ballName = string.Format("Ball{0}", index);
        foreach (Object ball in balls)
        {
            if (ballName.Equals(ball.name))
            {
                return ball;
            }
        }

        throw new System.Exception("No such ball named " + ballName);
    }

    void Awake()
    {
        instance = this;
    }
}
