using System.Collections;
using UnityEngine;

/// <summary>
/// The robot rival: made from an AIPropertyConfig row, it takes its turns with the shots AIBrain
/// picks and misses more the longer its run (aiCombo).
/// </summary>
public class AiMgr : SingleClass<AiMgr>
{
    private const float THINK_TIME = 1.5f;
    private const float AIM_TIME = 1f;
    // Aim error in degrees at a run of one; the tutorial match's robot is weaker.
    private const float AIM_ERROR = 1f;
    private const float TUTORIAL_AIM_ERROR = 3f;
    // Rough slow-down of a rolling ball per physics frame, used to judge the power.
    private const float ROLL_DECELERATION = 0.0015f;

    public int aiCombo = 1;

    public bool isTutorial { get; private set; }

    public void CreateAi(bool isTutorial = false)
    {
        this.isTutorial = isTutorial;
        aiCombo = 1;
        AIPropertyConfig[] configs = RuntimeGameConfigs.instance.aiProperty.configs;
        AIPropertyConfig config = isTutorial ? configs[0] : configs[Random.Range(0, configs.Length)];
        RobotInfo robot = new RobotInfo(config);
        SingleClass<FightMgr>.GetInstance().ballLogic.SetRival(robot, robot.score);
    }

    public void TakeShot(bool isFoul)
    {
        CoroutineRunner.RunCoroutine(aiTurn(SingleClass<BallOneMatch>.GetInstance().round, isFoul));
    }

    // The turn is dropped if the match ends or moves on while the robot thinks.
    private IEnumerator aiTurn(int round, bool isFoul)
    {
        var match = SingleClass<BallOneMatch>.GetInstance();
        var operation = SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation;
        var oneHit = SingleClass<BallOneHit>.GetInstance();

        yield return new WaitForSeconds(THINK_TIME);
        if (!match.inMatch || match.round != round || match.isLocalPlayerTurn)
        {
            yield break;
        }

        if (isFoul)
        {
            operation.putWhiteBallOperation.PutBackWhiteBall();
        }
        AIBrain.AutoAimInBag(isTutorial ? 3 : 1);
        oneHit.callHoleID = AIBrain.aimHoleID;

        var white = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.whiteBall.ballPlanePosition;
        Vector2 toAim = ColliderMgr.WorldToBallPlane(operation.sightPosition) - white;
        float error = Random.Range(-1f, 1f) * (isTutorial ? TUTORIAL_AIM_ERROR : AIM_ERROR) * aiCombo;
        operation.ShowSightLine(ColliderMgr.BallPlaneToWorld(white + MathExt.RotateVector(toAim, error)), false);

        yield return new WaitForSeconds(AIM_TIME);
        if (!match.inMatch || match.round != round || oneHit.oneHitTimeOut)
        {
            yield break;
        }

        int cueID = match.GetRivalCueID();
        float power = shotPower(cueID);
        oneHit.PreHitBall(power, cueID, operation.sightPosition);
        operation.HitBall(power, operation.sightPosition);
    }

    /// <summary>
    /// Enough speed for the cue ball and the target to cover their distances (the target gets the
    /// cut's share of the speed), with some to spare, within the cue's power range.
    /// </summary>
    private float shotPower(int cueID)
    {
        int maxPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMaxPower"));
        int minPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMinPower"));
        float cuePower = Mathf.Lerp(minPower, maxPower, CueManager.GetCueConfig(cueID).force * 0.01f);
        float cut = Mathf.Max(AIBrain.aimCutCos, 0.26f);
        float speed = Mathf.Sqrt(2f * ROLL_DECELERATION * AIBrain.aimDistance) / cut * 1.5f;
        // Velocity per physics frame is power / 100.
        return Mathf.Clamp(speed * 100f, cuePower * 0.05f, cuePower);
    }
}
