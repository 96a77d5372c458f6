/*
 * Spawns and owns one match's table and balls, and exposes table geometry and ball lookups derived
 * from them. InitFightRes must run first. It finds FightParent, creates the HitPos object, builds
 * the table and reads its logic points, then spawns and racks the balls. Ball layout depends on
 * whiteLineX and putBallPoint, which the table step sets. Ball IDs double as indexes into
 * moveBallList: 0 is white, 8 is black, 1–7 are colour balls and IDs above 8 are flower balls.
 * Clear destroys everything under FightParent and nulls the ball array until the next
 * InitFightRes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MatchResource
{
    public Vector3 storageEntrance
    {
        get
        {
            return tableLogicPoints.storageEntrance.localPosition;
        }
    }

    /// <summary>
    /// Local position, relative to the ball's parent, not world space.
    /// </summary>
    public Vector3 whiteBallPosition
    {
        get
        {
            return moveBallList[WHITE_BALL_ID].transform.localPosition;
        }
    }

    public MoveBall whiteBall
    {
        get
        {
            return moveBallList[WHITE_BALL_ID];
        }
    }

    public string whiteBallName
    {
        get
        {
            return moveBallList[WHITE_BALL_ID].name;
        }
    }

    /// <summary>
    /// Slot i holds the ball spawned from prefab "Ball{i}" and initialised with ID i; null before
    /// InitFightRes and after Clear.
    /// </summary>
    public MoveBall[] moveBallList
    {
        get;
        private set;
    }

    /// <summary>
    /// x is the marker's world x; y is its world z plus the ball-position offset from setTableEdge.
    /// It is the apex of the rack.
    /// </summary>
    public Vector2 putBallPoint
    {
        get;
        private set;
    }

    public TableLogicPoints tableLogicPoints
    {
        get;
        private set;
    }

    /// <summary>
    /// Starts at the white line marker's local x; ExpandWhiteLineXToTableRightside moves it to the
    /// inside right edge after a shot.
    /// </summary>
    public float whiteLineX
    {
        get;
        private set;
    }

    public int ballCount
    {
        get;
        private set;
    }


    /// <summary>
    /// Both lists are refilled on each table setup, with every y set to ball radius so points lie
    /// on the ball plane.
    /// </summary>
    public List<Vector3> aiHolePosList
    {
        get;
        private set;
    }

    public List<Vector3> holeCenterPosList
    {
        get;
        private set;
    }

    private Transform fightParent;
    public Transform hitPosObj
    {
        get;
        private set;
    }

    public bool loadResEnd
    {
        get;
        private set;
    }

    private GameObject putBallBg;

    public const int BLACK_BALL_ID = 8;
    public const int WHITE_BALL_ID = 0;
    const string BALL_PREFIX = "Ball";

    public MatchResource()
    {
        aiHolePosList = new List<Vector3>();
        holeCenterPosList = new List<Vector3>();
    }

    /// <summary>
    /// Nulling the array first makes UpdateSightLine return early instead of using destroyed balls.
    /// </summary>
    public void Clear()
    {
        Debug.Log("MatchResource Clear.");
        if (moveBallList == null)
        {
            Debug.Log("moveBallList is null.");
        }
        moveBallList = null;

        if (fightParent != null &&
            fightParent.childCount > 0)
        {
            // Unity's Destroy is deferred to the end of the frame, so childCount and the GetChild
            // indexes stay valid during the loop.
            int len = fightParent.childCount;
            Transform leaf = null;
            for (int i = 0; i < len; i++)
            {
                leaf = fightParent.GetChild(i);
                if (leaf != null)
                {
                    GameObject.Destroy(leaf.gameObject);
                }
            }
        }

        if (hitPosObj != null)
        {
            GameObject.Destroy(hitPosObj.gameObject);
            // Destroy waits for the frame's end; a same-frame InitFightRes makes a new one.
            hitPosObj = null;
        }

        loadResEnd = false;
    }

    /// <summary>
    /// Only hiding has an effect, via the FadeOut animator trigger; passing true does nothing.
    /// </summary>
    public void ShowPutBallBg(bool show)
    {
        if (!show)
        {
            putBallBg.GetComponent<Animator>().SetTrigger("FadeOut");
        }
    }

    public void HidePutBallBg()
    {
        putBallBg.SetActive(false);
    }

    /// <summary>
    /// The ball count must not exceed the ball prefabs available, since each index needs a matching
    /// prefab name.
    /// </summary>
    public void InitFightRes(int needBallNumber)
    {
        ballCount = needBallNumber;
        fightParent = GameObject.Find("FightParent").transform;

        // Reuses a surviving HitPos object; Clear nulls it so a new one is made after teardown.
        if (hitPosObj == null)
        {
            hitPosObj = new GameObject("HitPos").transform;
        }
        initializeTable();
        initializeBalls();

        loadResEnd = true;
    }

    public bool IsPointOutsideTable(Vector3 point)
    {
        return !tableLogicPoints.tableOutsideRegion.Contains(point);
    }

    public bool IsPointUnderTable(Vector3 point)
    {
        return point.y < -0.38f;
    }

    /// <summary>
    /// Lets later placement use the whole inside width of the table.
    /// </summary>
    public void ExpandWhiteLineXToTableRightside()
    {
        whiteLineX = tableLogicPoints.insideTopRight.localPosition.x;
    }

    /// <summary>
    /// For BlackBall the black ball is returned even if it is off the table. Otherwise on-table
    /// balls with ID 1 and up, excluding black, are filtered: ColorBall takes IDs below 8,
    /// FlowerBall IDs above 8, and None takes all. Example: with ColorBall, on-table ball 3 is
    /// added and ball 12 is skipped.
    /// </summary>
    public List<MoveBall> GetTargetBallsInTable(BallOneHit.TargetBall target)
    {
        List<MoveBall> balls = new List<MoveBall>();

        if (target == BallOneHit.TargetBall.BlackBall)
        {
            balls.Add(moveBallList[BLACK_BALL_ID]);
        }
        else
        {
            for (int i = 1; i < moveBallList.Length; i++)
            {
                if (!moveBallList[i].isOnTable || moveBallList[i].ballID == BLACK_BALL_ID)
                {
                    continue;
                }

                if ((target == BallOneHit.TargetBall.ColorBall && moveBallList[i].ballID < BLACK_BALL_ID) ||
                    (target == BallOneHit.TargetBall.FlowerBall && moveBallList[i].ballID > BLACK_BALL_ID) ||
                    target == BallOneHit.TargetBall.None)
                {
                    balls.Add(moveBallList[i]);
                }
            }
        }

        return balls;
    }

    public bool IsOverlapAnyNonWhiteBall(Vector2 pos)
    {
        return GetOverlappingNonWhiteBall(pos) != null;
    }

    /// <summary>
    /// Two balls overlap when their centres are closer than one diameter; squared lengths avoid a
    /// square root. Example: a centre distance of 0.9d gives 0.81d² &lt; d², an overlap. Returns
    /// the first match in ID order, skipping white and pocketed balls.
    /// </summary>
    public MoveBall GetOverlappingNonWhiteBall(Vector2 pos)
    {
        float sqrDiameter = ColliderMgr.BALL_DIAMETER * ColliderMgr.BALL_DIAMETER;

        for (int i = 1; i < moveBallList.Length; i++)
        {
            if (!moveBallList[i].isOnTable)
            {
                continue;
            }

            if ((pos - moveBallList[i].ballPlanePosition).sqrMagnitude < sqrDiameter)
            {
                return moveBallList[i];
            }
        }
        return null;
    }

    public void ChangeWhiteBallPosition(Vector3 pos)
    {
        moveBallList[WHITE_BALL_ID].SetLocalPos(pos);
        moveBallList[WHITE_BALL_ID].Clear();
    }

    /// <summary>
    /// True only for IDs 1 to 7.
    /// </summary>
    public static bool IsColorBall(int ballID)
    {
        return ballID < BLACK_BALL_ID && ballID > WHITE_BALL_ID;
    }

    public static bool IsFlowerBall(int ballID)
    {
        // No upper bound: any ID above 8 counts.
        return ballID > BLACK_BALL_ID;
    }

    public static bool IsBlackBall(int ballID)
    {
        return ballID == BLACK_BALL_ID;
    }

    public static bool IsWhiteBall(int ballID)
    {
        return ballID == WHITE_BALL_ID;
    }


    /// <summary>
    /// Spawns the table under FightParent at the origin and reads its edges. It then applies the
    /// first TablePattern type, in enum order, whose name appears in the battle config's name. If
    /// none matches, the pattern is left unchanged.
    /// </summary>
    void initializeTable()
    {
        Transform table = (GameObject.Instantiate(MatchResourceReference.instance.GetTablePrefab()) as GameObject).transform;
        table.SetParent(fightParent);
        table.localPosition = Vector3.zero;

        putBallBg = table.FindChild("Table_surface/HighLight").gameObject;

        setTableEdge(table);

        BattleValueConfig config = FightMgr.GetInstance().battleConfig;
        if (config != null && !string.IsNullOrEmpty(config.name))
        {
            foreach (TablePattern.Type value in Enum.GetValues(typeof(TablePattern.Type)))
            {
                if (config.name.Contains(value.ToString()))
                {
                    table.GetComponent<TablePattern>().ChangePattern(value);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each ball is named "Ball{i}" so whiteBallName and prefab lookup agree; the local position is
    /// zeroed before reparenting.
    /// </summary>
    void initializeBalls()
    {
        moveBallList = new MoveBall[ballCount];
        for (int i = 0; i < ballCount; i++)
        {
            GameObject ball = GameObject.Instantiate(MatchResourceReference.instance.GetBallPrefab(i)) as GameObject;
            ball.name = BALL_PREFIX + i;
            MoveBall moveBall = ball.AddComponent<MoveBall>();
            moveBall.Initialize(i);
            moveBallList[i] = moveBall;

            ball.transform.localPosition = Vector3.zero;
            ball.transform.SetParent(fightParent);
        }

        initBallsSetting();
    }

    /// <summary>
    /// In a tutorial only the white ball and ball 1 are placed. Otherwise the white ball goes on
    /// the white line at the rack's z, and a triangle is built from putBallPoint along +x with 0.16
    /// spacing. Each slot's type takes the next ID from the solid or flower order, or black (8) for
    /// any other type.
    /// </summary>
    void initBallsSetting()
    {
        if (FightMgr.GetInstance().matchInformation.isTutorial)
        {
            moveBallList[WHITE_BALL_ID].SetLocalPos(new Vector2(whiteLineX, putBallPoint.y));
            moveBallList[1].SetLocalPos(ToturialPanel.ball1Pos);
            return;
        }

        Vector3 first = new Vector3(putBallPoint.x, ColliderMgr.BALL_RADIUS, putBallPoint.y);

        List<Vector3> positions = MathExt.MakeBallsTriangle(first, Vector3.right, 0.16f);
        EightBallRule.BallType[] ballsTypePos = EightBallRule.GetBallsTypePos();

        int[] solid = new int[7] { 1, 5, 3, 4, 2, 6, 7 };
        int[] flower = new int[7] { 9, 10, 11, 12, 13, 14, 15 };
        List<int> solidList = new List<int>(solid);
        List<int> flowerList = new List<int>(flower);
        int index = 0;
        List<int> curList = null;
        moveBallList[WHITE_BALL_ID].SetLocalPos(new Vector2(whiteLineX, putBallPoint.y));
        // The first one is white, so start from 1.
        for (int i = 1; i <= positions.Count; i++)
        {
            curList = ballsTypePos[i - 1] == EightBallRule.BallType.SolidBall ? solidList : (ballsTypePos[i - 1] == EightBallRule.BallType.FlowerBall ? flowerList : null);
            // Example: the first solid slot gets ID 1, the second solid slot gets 5, following the
            // solid list order.
            index = curList == null ? BLACK_BALL_ID : curList[0];
            if (curList != null)
            {
                curList.RemoveAt(0);
            }
            // IDs beyond the spawned count are skipped, so a smaller ballCount racks only the
            // balls that exist.
            if (moveBallList.Length > index)
            {
                moveBallList[index].SetLocalPos(positions[i - 1]);
            }
        }
    }

    int getBallPosOffset()
    {
        return BallOneMatch.GetInstance().ballPositionOffset;
    }

    void setTableEdge(Transform table)
    {
        tableLogicPoints = table.GetComponent<TableLogicPoints>();

        whiteLineX = tableLogicPoints.whiteLine.localPosition.x;

        float offset = 0;
        if (FightMgr.GetInstance().matchInformation.isTutorial == false)
        {
            // Example: an offset setting of 10 gives 0.0 and 15 gives 0.05, added to the put-ball
            // z.
            offset = (getBallPosOffset() * 0.01f - 0.1f);
        }
        putBallPoint = new Vector2(tableLogicPoints.putBallPoint.position.x, tableLogicPoints.putBallPoint.position.z + offset);

        aiHolePosList.Clear();
        holeCenterPosList.Clear();
        float radius = ColliderMgr.BALL_RADIUS;
        foreach (Transform hole in tableLogicPoints.aiHoles)
        {
            Vector3 pos = hole.position;
            pos.y = radius;
            aiHolePosList.Add(pos);
        }

        foreach (Transform hole in tableLogicPoints.holeCenters)
        {
            Vector3 pos = hole.position;
            pos.y = radius;
            holeCenterPosList.Add(pos);
        }
    }
}
