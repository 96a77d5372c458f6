/*
 * Holds marker transforms placed on the table prefab. Awake converts them into local x/z
 * rectangles, six walk quads of four ball-plane points each, and hole positions and radii. Hole
 * lookups by ID index lists built in holeCenters order, so valid IDs run from 0 to GetHoleNumber()
 * − 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableLogicPoints : MonoBehaviour
{
    public Transform outsideBottomLeft;
    public Transform outsideTopRight;

    public Transform insideBottomLeft;
    public Transform insideTopRight;

    public Transform storageEntrance;
    public Transform putBallPoint;
    public Transform whiteLine;
    public Transform[] aiHoles;
    public Transform[] holeCenters;
    public GameObject clickBG;

    public Rect tableOutsideRegion
    {
        get;
        private set;
    }

    public Rect tableInsideRegion
    {
        get;
        private set;
    }

    public Rect putWhiteBallRegion
    {
        get;
        private set;
    }

    public List<Vector2[]> walkList
    {
        get;
        private set;
    }

    List<Vector2> holePositions;
    List<float> holeRadius;

    void Awake()
    {
        tableInsideRegion = Rect.MinMaxRect(insideBottomLeft.localPosition.x, insideBottomLeft.localPosition.z,
            insideTopRight.localPosition.x, insideTopRight.localPosition.z);
        tableOutsideRegion = Rect.MinMaxRect(outsideBottomLeft.localPosition.x, outsideBottomLeft.localPosition.z,
            outsideTopRight.localPosition.x, outsideTopRight.localPosition.z);
        // Spans from the inside left edge to the white line, at full inside height.
        putWhiteBallRegion = Rect.MinMaxRect(insideBottomLeft.localPosition.x, insideBottomLeft.localPosition.z,
            whiteLine.localPosition.x, insideTopRight.localPosition.z);

        walkList = new List<Vector2[]>();

        for (int i = 1; i <= 6; i++)
        {
            Vector2[] points = new Vector2[4];
            for (int j = 0; j < 4; j++)
            {
                // Needs children Walk1–Walk6, each with P1–P4; a missing one leaves p null and the
                // next line throws.
                Transform p = transform.FindChild(string.Format("Position/Walks/Walk{0}/P{1}", i, j + 1));
                points[j] = ColliderMgr.WorldToBallPlane(p.position);
            }
            walkList.Add(points);
        }

        holePositions = new List<Vector2>();
        holeRadius = new List<float>();
        foreach (Transform holeCenter in holeCenters)
        {
            holePositions.Add(ColliderMgr.WorldToBallPlane(holeCenter.position));
            // Radius is half the marker's x scale minus 0.01; a scale of 0.2 gives 0.09.
            holeRadius.Add(holeCenter.localScale.x * 0.5f - 0.01f);
        }
    }

    public int GetHoleNumber()
    {
        return holeCenters.Length;
    }

    public Vector2 GetHolePosition(int holeID)
    {
        return holePositions[holeID];
    }

    public float GetHoleRadius(int holeID)
    {
        return holeRadius[holeID];
    }
}
