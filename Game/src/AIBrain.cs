using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shot choice for the AI, and the aim help that turns the local player's aim to a shot at the
/// start of a turn.
/// </summary>
public static class AIBrain
{
    // Cut angles wider than about 75 degrees are not tried.
    private const float MIN_CUT_COS = 0.26f;

    private struct Shot
    {
        public Vector2 aim;     // where the cue ball's centre meets the target
        public int holeID;
        public float distance;  // cue ball to contact plus target to hole
        public float cutCos;
        public float difficulty;
    }

    // Hole and travel of the last shot chosen; holeID -1 when no pot was found.
    public static int aimHoleID { get; private set; }
    public static float aimDistance { get; private set; }
    public static float aimCutCos { get; private set; }

    /// <summary>
    /// Aims at a legal ball that can be potted with a clear path, chosen at random among the
    /// easiest candidateNumber such shots; without one it aims as AutoAimNonInBag.
    /// </summary>
    public static void AutoAimInBag(int candidateNumber = 1)
    {
        List<Shot> shots = findPotShots();
        if (shots.Count == 0)
        {
            AutoAimNonInBag();
            return;
        }
        shots.Sort((a, b) => a.difficulty.CompareTo(b.difficulty));
        Shot shot = shots[Random.Range(0, Mathf.Min(candidateNumber, shots.Count))];
        aimHoleID = shot.holeID;
        aimDistance = shot.distance;
        aimCutCos = shot.cutCos;
        aimAt(shot.aim);
    }

    /// <summary>
    /// Aims full at the nearest legal ball, preferring one with a clear path.
    /// </summary>
    public static void AutoAimNonInBag()
    {
        var res = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
        var hit = SingleClass<BallOneHit>.GetInstance();
        Vector2 white = res.whiteBall.ballPlanePosition;
        MoveBall best = null;
        float bestScore = float.MaxValue;
        foreach (var ball in res.moveBallList)
        {
            if (!ball.isOnTable || !hit.CheckTargetLegal(ball.ballID))
            {
                continue;
            }
            float score = (ball.ballPlanePosition - white).magnitude;
            if (!pathClear(white, ball.ballPlanePosition, ball.ballID))
            {
                score += 100f;
            }
            if (score < bestScore)
            {
                bestScore = score;
                best = ball;
            }
        }
        aimHoleID = -1;
        aimCutCos = 1f;
        if (best == null)
        {
            return;
        }
        aimDistance = (best.ballPlanePosition - white).magnitude;
        aimAt(best.ballPlanePosition);
    }

    private static void aimAt(Vector2 planePosition)
    {
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.ChangeSightLine(ColliderMgr.BallPlaneToWorld(planePosition));
    }

    private static List<Shot> findPotShots()
    {
        var shots = new List<Shot>();
        var res = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
        var hit = SingleClass<BallOneHit>.GetInstance();
        Vector2 white = res.whiteBall.ballPlanePosition;
        foreach (var ball in res.moveBallList)
        {
            if (!ball.isOnTable || !hit.CheckTargetLegal(ball.ballID))
            {
                continue;
            }
            Vector2 target = ball.ballPlanePosition;
            for (int holeID = 0; holeID < res.aiHolePosList.Count; holeID++)
            {
                Vector2 hole = ColliderMgr.WorldToBallPlane(res.aiHolePosList[holeID]);
                Vector2 toHole = hole - target;
                // The cue ball must reach the ghost ball position, one diameter behind the target.
                Vector2 aim = target - toHole.normalized * ColliderMgr.BALL_DIAMETER;
                Vector2 toAim = aim - white;
                float cutCos = Vector2.Dot(toAim.normalized, toHole.normalized);
                if (cutCos < MIN_CUT_COS || !pathClear(white, aim, ball.ballID) || !pathClear(target, hole, ball.ballID))
                {
                    continue;
                }
                float distance = toAim.magnitude + toHole.magnitude;
                shots.Add(new Shot { aim = aim, holeID = holeID, distance = distance, cutCos = cutCos, difficulty = distance / cutCos });
            }
        }
        return shots;
    }

    // No ball but the cue ball and target lies within a diameter of the path.
    private static bool pathClear(Vector2 from, Vector2 to, int targetID)
    {
        var res = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
        var path = new GeometryAlgorithm.Segment3D(from, to);
        foreach (var ball in res.moveBallList)
        {
            if (!ball.isOnTable || ball.ballID == targetID || MatchResource.IsWhiteBall(ball.ballID))
            {
                continue;
            }
            Vector2 pos = ball.ballPlanePosition;
            if (((Vector2)path.NearestPoint(pos) - pos).sqrMagnitude < ColliderMgr.BALL_DIAMETER * ColliderMgr.BALL_DIAMETER)
            {
                return false;
            }
        }
        return true;
    }
}
