/*
 * Draws the aiming overlay for a pool shot on a UI panel: a guide line from the cue ball to where
 * it will make contact, a mark at that contact point, and, when a ball is struck, two short lines
 * showing where the object ball and the cue ball will head. Sight is the per-aim entry point: it
 * maps the world positions into UI space, decides legality, then calls the update methods, which
 * read the shared fields it has just set. ShowGuideLines sets whether the overlay is visible, and
 * its flag also limits the object-ball line.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvPPanelGuideline2 : MonoBehaviour
{
    public Transform panel;
    public Transform guidelines;
    public Transform guideBall;
    public Image guideLine;
    public Image hitBallDirection;
    public Image whiteBallDirection;
    public GameObject guideLineProhibit;

    public float guideLineStartDistance = 30;
    public float hitMarkDistance = 19.8f;
    /// <summary>
    /// Integer limits read once in Awake; updateDirectionLines lerps between them by cueAimPercent
    /// to size the direction lines.
    /// </summary>
    private int maxDirectionLineLength;
    private int minDirectionLineLength;

    private Vector3 whiteBallOriginPosition_UI;
    private Vector3 whiteBallCollidePosition_UI;

    private Vector3 whiteBallToCollideVector_UI;
    /// <summary>
    /// The same shot vector expressed in the panel's local coordinates; the guide line length and
    /// the angle maths use this one.
    /// </summary>
    private Vector3 whiteBallToCollideVector_UICoordinate;

    /// <summary>
    /// False only when the ray hit a ball that BallOneHit rejects as a target; any non-ball hit
    /// counts as legal.
    /// </summary>
    private bool hitLegal;
    private float cueAimPercent;
    /// <summary>
    /// Last value passed to ShowGuideLines, so that changeHitDirectionsEnableState keeps the
    /// object-ball line hidden while the overlay is off.
    /// </summary>
    private bool showFlag;

    private class Parameter
    {
        public Vector3 normal;
        public Transform collideTarget;

        public Parameter(Vector3 normal, Transform collideTarget)
        {
            this.normal = normal;
            this.collideTarget = collideTarget;
        }

        public Parameter(RaycastHit hit)
        {
            normal = hit.normal;
            collideTarget = hit.collider.transform;
        }

        public bool hitABall
        {
            get { return collideTarget.name.Contains("Ball"); }
        }

        /// <summary>
        /// Reads the number after the first four characters of the name, so "Ball7" gives 7; used
        /// only after hitABall is true.
        /// </summary>
        public int hitBallID
        {
            get { return int.Parse(collideTarget.name.Substring(4)); }
        }
    }

    /// <summary>
    /// Runs before Init or Sight, so the line limits are set before the first aim update.
    /// </summary>
    private void Awake()
    {
        maxDirectionLineLength = RuntimeGameConfigs.instance.constant.GetConstantIntValue("CueMaxAim");
        minDirectionLineLength = RuntimeGameConfigs.instance.constant.GetConstantIntValue("CueMinAim");
    }

    public void Init()
    {
        ShowGuideLines(false);
    }

    /// <summary>
    /// The object-ball line is switched only when guide lines are enabled for the match, so it
    /// stays as it is otherwise.
    /// </summary>
    public void ShowGuideLines(bool show)
    {
        guidelines.gameObject.SetActive(show);

        if (BallOneMatch.GetInstance().isShowGuideLine)
        {
            hitBallDirection.gameObject.SetActive(show);
        }

        showFlag = show;
    }

    /// <summary>
    /// Called for each aim update with the cue ball's current position, the point where it would
    /// touch, and the raycast hit that found that point.
    /// </summary>
    public void Sight(Vector3 whiteBallOriginPosition, Vector3 whiteBallCollidePosition, RaycastHit hit,
        float cueAimPercent)
    {
        this.cueAimPercent = cueAimPercent;

        Parameter parameter = new Parameter(hit);

        // Each world point goes through the main camera to a screen position and then back out
        // through the UI camera, so the overlay lines up with the 3D table.
        whiteBallOriginPosition_UI = worldPointToUIPoint(whiteBallOriginPosition);
        whiteBallCollidePosition_UI = worldPointToUIPoint(whiteBallCollidePosition);
        whiteBallToCollideVector_UI = whiteBallCollidePosition_UI - whiteBallOriginPosition_UI;

        // Depth is dropped so the angle in updateRoot depends only on the on-screen x and y.
        whiteBallToCollideVector_UI.z = 0;

        // Converting the two endpoints to the panel's local space before subtracting them gives a
        // vector whose length is in panel units, not UI world units.
        whiteBallToCollideVector_UICoordinate = (Vector3) (panel.worldToLocalMatrix * whiteBallCollidePosition_UI -
                                                           panel.worldToLocalMatrix * whiteBallOriginPosition_UI);

        hitLegal = !parameter.hitABall ||
                   (parameter.hitABall && BallOneHit.GetInstance().CheckTargetLegal(parameter.hitBallID));

        // These run after the fields above are set because each one reads them rather than taking
        // arguments.
        updateRoot();
        updateGuideLine();

        updateHitMark();

        if (BallOneMatch.GetInstance().isShowGuideLine)
        {
            changeHitDirectionsEnableState(parameter.hitABall && hitLegal);
            updateDirectionLines(parameter);
        }
    }

    private void updateRoot()
    {
        guidelines.position = whiteBallOriginPosition_UI;
        setLocalPositionZToZero(guidelines);

        // Screen angle of the shot in degrees, for example a vector of (0, 1) gives 90; the root
        // is turned to face along it.
        float angle = Mathf.Atan2(whiteBallToCollideVector_UI.y, whiteBallToCollideVector_UI.x) * Mathf.Rad2Deg;
        guidelines.transform.rotation = Quaternion.AngleAxis(180, Vector3.up) * Quaternion.AngleAxis(angle, Vector3.back);
    }

    /// <summary>
    /// Only one of the two markers is moved and shown: the ball marker for a legal contact, the
    /// prohibit marker otherwise.
    /// </summary>
    private void updateHitMark()
    {
        Transform target = hitLegal ? guideBall : guideLineProhibit.transform;

        target.position = whiteBallCollidePosition_UI;
        Vector3 pos = target.localPosition;
        pos.z = 0;
        target.localPosition = pos;

        guideBall.gameObject.SetActive(hitLegal);
        guideLineProhibit.SetActive(!hitLegal);
    }

    private void updateGuideLine()
    {
        guideLine.transform.position = whiteBallOriginPosition_UI;
        var pos = guideLine.transform.localPosition;
        // Moves the line's start back from the cue ball by guideLineStartDistance along the root's
        // local x.
        pos.x -= guideLineStartDistance;

        guideLine.transform.localPosition = pos;
        setLocalPositionZToZero(guideLine.transform);

        // The gap and the marker's radius are removed from both ends, for example 100 − 30 − 19.8
        // = 50.2; a shot shorter than 49.8 clamps to a zero-length line.
        float length = whiteBallToCollideVector_UICoordinate.magnitude - guideLineStartDistance - hitMarkDistance;
        if (length < 0)
        {
            length = 0;
        }

        Vector2 size = guideLine.rectTransform.sizeDelta;
        size.y = length;
        guideLine.rectTransform.sizeDelta = size;
    }

    private void changeHitDirectionsEnableState(bool isEnable)
    {
        hitBallDirection.gameObject.SetActive(showFlag && isEnable);
        whiteBallDirection.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// Splits one total length between the two direction lines according to how directly the cue
    /// ball meets the target.
    /// </summary>
    private void updateDirectionLines(Parameter parameter)
    {
        // Mathf.Lerp clamps the percent, so the total stays between the two configured limits.
        float parameterLength = Mathf.Lerp(minDirectionLineLength, maxDirectionLineLength, cueAimPercent);

        // The hit normal's z is moved into y, mapping the table's horizontal plane onto the flat
        // UI plane.
        Vector3 normal = parameter.normal;
        normal.y = normal.z;
        normal.z = 0;

        // A head-on contact gives an angle of 0, so the object-ball line gets the whole length and
        // the cue-ball line none; at 60 degrees the percent is about 0.67 and the object-ball line
        // keeps a third.
        float percent = Vector3.Angle(-whiteBallToCollideVector_UICoordinate, normal) / 90;

        updateHitBallDirection(parameter, normal, parameterLength * (1 - percent));
        updateWhiteBallDirection(parameter, normal, parameterLength * (percent));
    }

    private void updateHitBallDirection(Parameter parameter, Vector3 normal, float lineLength)
    {
        // The line is turned to point along the reversed normal and placed at the struck object's
        // screen position.
        hitBallDirection.transform.rotation = Quaternion.FromToRotation(Vector3.right, -normal);
        hitBallDirection.transform.position = worldPointToUIPoint(parameter.collideTarget.position);
        Vector2 size = hitBallDirection.rectTransform.sizeDelta;
        size.x = lineLength;
        hitBallDirection.rectTransform.sizeDelta = size;
    }

    private void updateWhiteBallDirection(Parameter parameter, Vector3 normal, float lineLength)
    {
        // A negative step turns the normal away from the reversed shot vector by a quarter turn,
        // giving a tangent perpendicular to the normal.
        Vector3 tangent = Vector3.RotateTowards(normal, -whiteBallToCollideVector_UICoordinate, -Mathf.PI / 2, 0);

        whiteBallDirection.transform.rotation = Quaternion.FromToRotation(Vector3.up, tangent);

        // The tangent is turned into the parent's local space so the line sits 21 units out from
        // the parent's origin in that direction.
        var pos = whiteBallDirection.transform.parent.InverseTransformDirection(tangent);
        whiteBallDirection.transform.localPosition = pos.normalized * 21;
        Vector2 size = whiteBallDirection.rectTransform.sizeDelta;
        size.y = lineLength;
        whiteBallDirection.rectTransform.sizeDelta = size;
    }

    private Vector3 worldPointToUIPoint(Vector3 worldPoint)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPoint);
        return SingleClass<UIMgr>.GetInstance().GetUICamera().ScreenToWorldPoint(screenPos);
    }

    private void setLocalPositionZToZero(Transform target)
    {
        Vector3 pos = target.localPosition;
        pos.z = 0;
        target.localPosition = pos;
    }
}
