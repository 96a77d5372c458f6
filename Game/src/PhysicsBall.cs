/*
 * Simulates a shot on a worker thread and records it frame by frame, then replays the recorded
 * frames on the main thread. PhysicsSimulator wraps each on-table ball in a PhysicsBall and
 * strikes the first one. It then loops: each ball plans its next position from velocity, spin and
 * drag; ball-to-ball, cushion and pocket handling correct those plans; and the committed positions
 * and sounds are logged into a PhysicsFrame. The loop ends when no remaining ball moves or spins.
 * PhysicsRenderer then steps through simulationResult by elapsed time, interpolating between
 * neighbouring frames and sinking pocketed balls at their recorded frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// State of one simulated ball. thisFramePos only advances in ApplyFrameMotion, so every collision
/// step between CalculateNextFramePos and logging treats the segment from thisFramePos to
/// nextFramePos as this frame's path and may shorten it by moving nextFramePos.
/// </summary>
public class PhysicsBall
{
    public Vector2 velocity = Vector2.zero; // 速度
    public Vector2 thisFramePos;            // 这帧位置
    public Vector2 nextFramePos;            // 下一帧位置
    public Quaternion rotation;             // 旋转

    /// <summary>
    /// Used as the step by which spin moves toward its rolling value each frame, and as the
    /// magnitude above which up-spin decays by ratio instead of by a fixed step.
    /// </summary>
    private const float VELOCITY_ROTATE_OFFSET = 0.31415927f;  // π/10
    private const float ROTATE_VELOCITY_OFFSET = 0.008f;       // 旋转影响速率的参数
    private const float ROTATE_LOSE = 0.8f;                         // 撞击旋转衰减比例
    /// <summary>
    /// Compared with the squared speed, so the ball sleeps below a per-frame speed of 0.002.
    /// </summary>
    private const float SQR_SLEEP_VELOCITY = 4.0000004e-06f;       // 球的停止速度，与GMOD相同
    private const float UP_ROTATION_DECREATE_RATE = 0.97f;//上旋转（pre轴以外的轴）减速
    private const float UP_ROTATION_DECREATE_VALUE = 0.010471975f;//上旋转（pre轴以外的轴）减速

    private RotateAxleClass currAxle;   // 当前分帧旋转轴
    private RotateAxleClass preAxle;    // 前一帧旋转轴
    private RotateAxleClass upAxle;     // 上旋

    /// <summary>
    /// One-frame sideways push set by UpdateVelocityAdjustment after a contact; it is added once in
    /// the next CalculateNextFramePos and then reset to zero.
    /// </summary>
    private Vector2 velocityAdjustment = Vector2.zero;
    /// <summary>
    /// Starts with nextFramePos equal to thisFramePos, so a fresh ball counts as not moved until it
    /// gets a velocity.
    /// </summary>
    public PhysicsBall(MoveBall ball)
    {
        this.ball = ball;
        this.thisFramePos = ball.ballPlanePosition;
        this.nextFramePos = this.thisFramePos;
        this.rotation = ball.transform.localRotation;

        // upAxle is the only axis built with true; its value alone decides noUpRotation, and its
        // rotation is what GetRotation returns.
        currAxle = new RotateAxleClass(false);
        preAxle = new RotateAxleClass(false);
        upAxle = new RotateAxleClass(true);
    }

    /*****  属性  *****/
    public bool isMoved { get { return this.framePositionDelta != Vector2.zero; } }     // 是否移动
    public bool noUpRotation { get { return upAxle.value == 0f; } }
    public Vector2 framePositionDelta { get { return nextFramePos - thisFramePos; } }   // 两帧之间位置差
    public bool haveRotation//是否有旋转
    {
        get
        {
            // Side spin on preAxle counts only when its magnitude exceeds 90% of currAxle's. For
            // example, pre 1.0 with curr 1.0 gives 1.0 > 0.9, so pre's flag is used; pre 0.5 with
            // curr 1.0 leaves only upAxle deciding.
            if (Mathf.Abs(preAxle.value) > Mathf.Abs(currAxle.value * 0.9f))
            {
                return preAxle.haveRotation || upAxle.haveRotation;
            }
            else
            {
                return upAxle.haveRotation;
            }
        }
    }

    public MoveBall ball { get; private set; }//对应的球

    /*****  方法  *****/
    public float DistanceWith(PhysicsBall another)
    {
        return (this.thisFramePos - another.thisFramePos).magnitude;
    }


    /// <summary>
    /// Commits the frame: the planned position becomes current and the given accumulated rotation
    /// replaces the stored one. logBallPositions calls it only for balls that moved.
    /// </summary>
    public void ApplyFrameMotion(Quaternion rotation)
    {
        thisFramePos = nextFramePos;
        this.rotation = rotation;
    }

    /// <summary>
    /// Stops the ball where it stands: velocity zero, next position pinned to the current one, all
    /// three axes cleared.
    /// </summary>
    public void Clear()
    {
        velocity = Vector2.zero;
        nextFramePos = thisFramePos;
        ClearRotation();
    }

    public void ClearRotation()
    {
        currAxle.Clear();
        preAxle.Clear();
        upAxle.Clear();
    }

    /// <summary>
    /// Notifies both MoveBall objects of the contact, each about the other; velocities are not
    /// changed here.
    /// </summary>
    public void BallCollision(PhysicsBall another)
    {
        ball.BallCollision(another.ball);
        another.ball.BallCollision(this.ball);
    }

    // 受到击打
    public void HitByForce(float power, Vector3 hitPosition)
    {
        // The direction runs from the ball's world position toward the hit point and is flattened
        // to the x/z plane. Dividing power by 100 gives a per-frame velocity, so power 50 along +x
        // gives (0.5, 0). beginRotation orients its axis from this velocity, so it must run after
        // velocity is set.
        var direction = hitPosition - ball.transform.position;
        Vector3 direction2d = new Vector2(direction.x, direction.z).normalized;
        velocity = direction2d * power / 100f;

        //旋转
        beginRotation(power);
    }

    // 计算下一帧位置
    public void CalculateNextFramePos()
    {
        // The order below matters. Spin first nudges velocity, then the one-shot adjustment is
        // added, then drag scales the sum, and only after that is the sleep threshold checked.
        if (float.IsNaN(velocity.x) || float.IsNaN(velocity.y))
        {
            Debug.LogError("Velocity has NAN 1. " + ball.ballID); 
        }

        // 转速影响速度
        velocity += rotate2Velocity();
        
        // 撞击调整的速度
        velocity += velocityAdjustment;
        // 阻力影响
        velocity *= 1 - getDrag(velocity.magnitude);

        if (float.IsNaN(velocity.x) || float.IsNaN(velocity.y))
        {
            Debug.LogError("Velocity has NAN 2.");
        }

        updateUpRotationValue();

        // Below the sleep speed the ball is stopped in place. Otherwise velocity is a per-frame
        // displacement, so the next position is exactly one velocity step ahead.
        if (velocity.sqrMagnitude < SQR_SLEEP_VELOCITY)
        {
            this.nextFramePos = this.thisFramePos;
            this.velocity = Vector2.zero;
        } else
        {
            this.nextFramePos = thisFramePos + velocity;
        }

        // Cleared so that an adjustment set by a contact affects only a single frame.
        velocityAdjustment = Vector2.zero;
    }


    public Quaternion GetRotation()
    {
        // Each axis is passed through MakeSureValueValid, but only the up-spin rotation is
        // returned; logBallPositions multiplies it onto the stored rotation.
        currAxle.MakeSureValueValid();
        preAxle.MakeSureValueValid();
        upAxle.MakeSureValueValid();

        return upAxle.rotation;
    }

    /// <summary>
    /// Builds a one-frame sideways push from up-spin when the ball touches something at point
    /// interact; without up-spin nothing changes. The push is toInteract turned by
    /// RotateVector(-90), scaled by speed, by spin, and by 0.12 at a cushion or 0.03 otherwise.
    /// </summary>
    public void UpdateVelocityAdjustment(Vector2 interact, bool collideEdge = false)
    {
        if (upAxle.value == 0f)
        {
            return;
        }

        var toInteract = (interact - thisFramePos).normalized;
        velocityAdjustment = velocity.magnitude * MathExt.RotateVector(toInteract, -90) * upAxle.value * (collideEdge ? 0.12f : 0.03f);

        // parallelV is the velocity component along the push. If the push magnitude minus
        // parallelV is not positive, the push is dropped. If parallelV is non-negative, only that
        // remainder is kept, in the push direction. If parallelV is negative, the push stays as
        // built.
        var parallelV = Vector2.Dot(velocityAdjustment.normalized, velocity);
        var verticalV = velocityAdjustment.magnitude - parallelV;
        if (verticalV <= 0)
        {
            velocityAdjustment = Vector2.zero;
        }
        else if (parallelV >= 0)
        {
            velocityAdjustment = velocityAdjustment.normalized * verticalV;
        }
    }

    /// <summary>
    /// Adds up-spin when the ball bounces off the cushion segment walk1 to walk2. The spin comes
    /// from the travel direction's component along the segment times speed, sign-flipped by
    /// IsFrontFace, times 1.2 over the ball diameter. It reads nextFramePos, so it must run before
    /// the caller moves that position.
    /// </summary>
    public void CaculateUpRotation(Vector2 walk1, Vector2 walk2)
    {
        Vector2 walk = (walk2 - walk1).normalized;
        Vector2 ballDirection = (nextFramePos - thisFramePos).normalized;
        var value = Vector2.Dot(ballDirection, walk) * velocity.magnitude;

        value = MathExt.IsFrontFace(walk1 - thisFramePos, walk2 - thisFramePos)? -value : value;

        var rotation = 1.2f * value / ColliderMgr.BALL_DIAMETER;
        // Opposite signs (or a zero value) are summed. With the same sign, the new value replaces
        // the old only if it is larger in magnitude, so repeated same-direction hits never stack.
        if (upAxle.value * rotation <= 0f)
        {
            upAxle.SetValue(upAxle.value + rotation);
        } else if (Mathf.Abs(upAxle.value) < Mathf.Abs(rotation))
        {
            upAxle.SetValue(rotation);
        }
    }

    /// <summary>
    /// Re-aims currAxle to lie across the new velocity after a bounce or collision.
    /// </summary>
    public void CaculateVelocityAxle(bool isWalk = false)
    {
        var axle = ColliderMgr.BallPlaneToWorldDirection(MathExt.RotateVector(velocity.normalized, 90f));
        if (currAxle.value != 0f)
        {
            // The old curr axis vector is split. Its projection on the new axis becomes currAxle's
            // value, and the perpendicular remainder joins preAxle's axis to form the new
            // side-spin axis.
            var prefix = currAxle.GetAxle();
            var parallelValue = Vector3.Dot(prefix, axle.normalized);
            var verticalValue = prefix - parallelValue * axle.normalized;

            currAxle.
                SetAxle(axle).
                SetValue(parallelValue);

            var finalAxle = verticalValue + preAxle.GetAxle();
            // 因为current轴会有一部分做了velocity的自转部分，所以需要进行预计算，需要两个值相加
            // 目前的计算方法为：
            // axle = pre + current - current.direction * (current - current.direction * pre)
            // axle = va + vb
            float value = isWalk ? finalAxle.magnitude * ROTATE_LOSE : finalAxle.magnitude;
            preAxle.SetAxle(finalAxle.normalized).SetValue(Mathf.Clamp(value, -5, 5));
        }
        else
        {
            // With no curr spin, currAxle simply takes preAxle's value on the new axis.
            currAxle.SetAxle(axle).SetValue(preAxle.value);
        }
    }

    /// <summary>
    /// A ball still needs simulating while it moved this frame, any of its three axes reports
    /// rotation, or it still has velocity.
    /// </summary>
    public bool IsNeedUpdate()
    {
        bool haveRotation = currAxle.haveRotation || preAxle.haveRotation || upAxle.haveRotation;
        return isMoved || haveRotation || velocity != Vector2.zero;
    }

    public bool IsMovingTowardToBall(PhysicsBall anotherBall)
    {
        // True only when velocity has a positive component toward the other ball's current
        // position; perpendicular or receding motion gives false.
        return Vector2.Dot(anotherBall.thisFramePos - this.thisFramePos, this.velocity) > 0;
    }

    /**************************  Private  **************************/

    // 球杆击到点，从点开始转动
    private void beginRotation(float power)
    {
        // The rate has a floor of 0.5. For example, power 10 gives 0.2, which is raised to 0.5,
        // while power 100 gives 2. Weaker shots therefore still carry half the cue's spin
        // parameter.
        var powerRate = power * 0.02f; // 球杆给的速度因子是 [0.2f, 4f]
        if (powerRate < 0.5f)
        {
            powerRate = 0.5f;
        }
        var v = getRotateParameter(SingleClass<BallOneHit>.GetInstance().cueID) * powerRate;

        var axle = ColliderMgr.BallPlaneToWorldDirection(MathExt.RotateVector(velocity.normalized, 90f));
        // englishPos.y sets spin about an axis across the shot direction. englishPos.x sets
        // up-spin with the opposite sign and half the size.
        currAxle.
            SetAxle(axle).
            SetValue(v * SingleClass<BallOneHit>.GetInstance().englishPos.y);

        upAxle.SetValue(-v * SingleClass<BallOneHit>.GetInstance().englishPos.x * 0.5f); // 原本同步速度是一半，所以这里乘0.5
    }

    // 获取滚动阻力影响系数
    private float getDrag(float speed)
    {
        if (speed <= 0f)
        {
            return 0f;
        }

        float s = 2.0000002e-06f;
        float w = 0.0018f * ((int)(Mathf.Abs(0.4f - speed) / 0.05f) + 1);//滚动摩擦
        float d = (w + s / (speed * speed));

        return Mathf.Clamp01(d);
    }

    // 转速影响速度
    private Vector2 rotate2Velocity()
    {
        Vector2 offset = Vector2.zero;

        // currAxle is compared with the spin matching rolling at the current speed. More than π/10
        // above it gives a 0.008 forward push and lowers spin by π/10. More than π/10 below raises
        // spin by π/10 and pushes backward only when spin is negative. Within the band, spin snaps
        // to the rolling value.
        float value = currAxle.value;
        float maxRotateVelocity = MathExt.GetCircleArcRadian(velocity.magnitude, ColliderMgr.BALL_RADIUS);
        float deltaValue = value - maxRotateVelocity;
        if (deltaValue >= VELOCITY_ROTATE_OFFSET)
        {
            offset = velocity.normalized * ROTATE_VELOCITY_OFFSET;
            currAxle.SetValue(value - VELOCITY_ROTATE_OFFSET);
        }
        else if (deltaValue <= -VELOCITY_ROTATE_OFFSET)
        {
            if (value < 0)
            {
                offset = -velocity.normalized * ROTATE_VELOCITY_OFFSET;
            }
            currAxle.SetValue(value + VELOCITY_ROTATE_OFFSET);
        }
        else
        {
            currAxle.SetValue(maxRotateVelocity);
        }

        value = preAxle.value;

        // preAxle's world axis is brought into the table plane, and its normal is used to take the
        // velocity component that the side spin is compared against.
        var axle = ColliderMgr.WorldToBallPlaneDirection(preAxle.rotateAxle);
        var normal = MathExt.RotateVector(axle.normalized, -90);
        maxRotateVelocity = MathExt.GetCircleArcRadian(Vector2.Dot(velocity, normal), ColliderMgr.BALL_RADIUS);

        deltaValue = value - maxRotateVelocity;
        // Unlike currAxle, side spin within π/10 of its target is zeroed rather than snapped to
        // the target.
        if (Mathf.Abs(deltaValue) >= VELOCITY_ROTATE_OFFSET)
        {
            offset += deltaValue > 0 ? normal * ROTATE_VELOCITY_OFFSET : -normal * ROTATE_VELOCITY_OFFSET;
            preAxle.SetValue(deltaValue > 0 ? value - VELOCITY_ROTATE_OFFSET : value + VELOCITY_ROTATE_OFFSET);
        }
        else
        {
            preAxle.SetValue(0);
        }

        return offset;
    }

    /// <summary>
    /// Up-spin above π/10 in magnitude keeps 97% per frame. Otherwise it moves toward zero by a
    /// fixed step and snaps to zero within one step. For example, 1.0 becomes 0.97, and 0.2 becomes
    /// about 0.1895.
    /// </summary>
    private void updateUpRotationValue()
    {
        if (!upAxle.haveRotation)
        {
            return;
        }

        if (Mathf.Abs(upAxle.value) > VELOCITY_ROTATE_OFFSET)
        {
            upAxle *= UP_ROTATION_DECREATE_RATE;
        }
        else if (upAxle.value >= UP_ROTATION_DECREATE_VALUE)
        {
            upAxle -= UP_ROTATION_DECREATE_VALUE;
        }
        else if (upAxle.value <= -UP_ROTATION_DECREATE_VALUE)
        {
            upAxle += UP_ROTATION_DECREATE_VALUE;
        }
        else
        {
            upAxle.SetValue(0);
        }
    }

    private float getRotateParameter(int cueID)
    {
        // int.Parse throws if either constant is not an integer string. The result lies between
        // the two values, placed by the cue's spinValue.
        int maxV = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMaxRotate"));
        int minV = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMinRotate"));
        return Mathf.Lerp(minV, maxV, CueManager.GetCueConfig(cueID).spinValue);
    }
}

/// <summary>
/// One recorded frame: positions keyed by ball ID for the balls logged in it, plus the sounds
/// raised while it was built. GetBallPosition throws for an absent ID, so callers test IsBallMoved
/// first. Adding an ID a second time overwrites the earlier entry.
/// </summary>
public class PhysicsFrame
{
    private System.Collections.Generic.Dictionary<int, BallPosParam> ballPositions;
    private System.Collections.Generic.List<GameSoundType> sounds;

    public PhysicsFrame()
    {
        ballPositions = new System.Collections.Generic.Dictionary<int, BallPosParam>();
        sounds = new System.Collections.Generic.List<GameSoundType>();
    }

    public bool IsBallMoved(int ballID)
    {
        return ballPositions.ContainsKey(ballID);
    }

    public BallPosParam GetBallPosition(int ballID)
    {
        return ballPositions[ballID];
    }

    public void AddBallPosition(int ballID, BallPosParam pos)
    {
        this.ballPositions[ballID] = pos;
    }

    public void PlaySounds()
    {
        // All of the frame's sounds go to GameSound in one call.
        GameSound.Play(sounds.ToArray());
    }

    public void AddSound(GameSoundType sound)
    {
        sounds.Add(sound);
    }
}

/// <summary>
/// Replays simulation frames against real time and raises simulationEndEvent when the last frame is
/// shown.
/// </summary>
public class PhysicsRenderer
{
    private ColliderMgr colliderMgr;
    private List<PhysicsFrame> physicsFrames;
    private float timer;
    private bool processing;
    /// <summary>
    /// Index of the last frame whose sounds played. Begin sets it to -1 so that frame 0's sounds
    /// still play.
    /// </summary>
    private int soundFrameIndex;

    public PhysicsRenderer(ColliderMgr mgr)
    {
        colliderMgr = mgr;
        processing = false;
    }

    public void Begin(List<PhysicsFrame> allFrames)
    {
        if (allFrames == null)
        {
            throw new System.ArgumentException("Frames data can't be null.");
        }

        // With zero or one frame there is nothing to interpolate. The end event is then raised one
        // coroutine step later rather than inside Begin.
        if (allFrames.Count <= 1)
        {
            CoroutineRunner.RunCoroutine(noNeedSimulate());
            return;
        }

        this.physicsFrames = allFrames;
        timer = 0f;
        soundFrameIndex = -1;
        processing = true;
    }

    /// <summary>
    /// The cleared list is the one passed to Begin, so any other holder of that list sees it
    /// emptied too.
    /// </summary>
    public void Clear()
    {
        if (processing && physicsFrames != null)
        {
            physicsFrames.Clear();
            processing = false;
        }
    }

    public void Update()
    {
        if (!processing)
        {
            return;
        }

        // 找到这一时刻，最近的两帧
        timer += Time.deltaTime;
        // For example, a timer equal to 2.5 frame times gives frameIndex 2 and rate 0.5, halfway
        // between frames 2 and 3.
        float currenFrameTime = timer / ColliderMgr.PHYSICS_FRAME_TIME;
        int frameIndex = Mathf.FloorToInt(currenFrameTime);

        // Once time reaches the last frame, that frame is applied exactly, its sounds play, the
        // end event fires and playback stops. A long deltaTime can jump here directly, and the
        // sounds of any frames passed over are not played.
        if (frameIndex >= physicsFrames.Count - 1)//动画结束
        {
            frameIndex = physicsFrames.Count - 1;
            updateBalls(physicsFrames[frameIndex], frameIndex);
            physicsFrames[frameIndex].PlaySounds();
            if (colliderMgr.simulationEndEvent != null)
            {
                colliderMgr.simulationEndEvent();
            }
            Clear();
        }
        else                    //动画中
        {
            PhysicsFrame frame1 = physicsFrames[frameIndex];
            PhysicsFrame frame2 = physicsFrames[frameIndex + 1];

            PhysicsFrame renderFrame = new PhysicsFrame();
            float rate = currenFrameTime - frameIndex;

            // 位置和旋转
            for (int i = 0; i < SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.ballCount; ++i)
            {
                // Balls in both frames are interpolated, and balls in only one frame take that
                // value. Balls in neither are skipped, so their objects stay where they are.
                if (!frame1.IsBallMoved(i) && !frame2.IsBallMoved(i))
                {
                    continue;
                }
                else if (frame1.IsBallMoved(i) && frame2.IsBallMoved(i))
                {
                    var pos1 = frame1.GetBallPosition(i);
                    var pos2 = frame2.GetBallPosition(i);
                    renderFrame.AddBallPosition(i, BallPosParam.Lerp(pos1, pos2, rate));
                }
                else if (frame1.IsBallMoved(i))
                {
                    renderFrame.AddBallPosition(i, frame1.GetBallPosition(i));
                }
                else
                {
                    renderFrame.AddBallPosition(i, frame2.GetBallPosition(i));
                }
            }

            updateBalls(renderFrame, frameIndex);

            // frame1's sounds play on the first render tick that lands in its interval only.
            if (frameIndex != soundFrameIndex)
            {
                frame1.PlaySounds();
                soundFrameIndex = frameIndex;
            }
        }
    }

    /**************************  Private  **************************/

    // 刷新球数据
    private void updateBalls(PhysicsFrame frameData, int updateIndex)
    {
        // Entries are looked up by position in moveBallList, while the simulator keyed them by
        // ballID, so the two numberings are used interchangeably here.
        var moveBalls = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList;
        // 更新球信息
        for (int i = 0; i < moveBalls.Length; ++i)
        {
            if (!frameData.IsBallMoved(i))
            {
                continue;
            }
            BallPosParam pos = frameData.GetBallPosition(i);

            moveBalls[i].transform.localPosition = ColliderMgr.BallPlaneToWorld(new Vector2(pos.x, pos.y));
            moveBalls[i].RotateBall1(pos);
        }

        // 刷新入袋
        for (int i = 0; i < moveBalls.Length; ++i)
        {
            // A ball whose inHoleUpdateIndex is -1 is skipped. Any other ball is sunk once
            // playback reaches the frame in which the simulator recorded its pocketing, provided
            // it is still on the table.
            if (moveBalls[i].inHoleUpdateIndex == -1)
            {
                continue;
            }

            if (moveBalls[i].isOnTable && updateIndex >= moveBalls[i].inHoleUpdateIndex)
            {
                moveBalls[i].BallInBag();
            }
        }
    }

    private IEnumerator noNeedSimulate()
    {
        // Waits one frame so the end event is not raised from inside Begin.
        yield return 0;
        if (colliderMgr.simulationEndEvent != null)
        {
            colliderMgr.simulationEndEvent();
        }
    }
}

/// <summary>
/// Runs the frame loop on its own thread and stores each PhysicsFrame in simulationResult.
/// simulationResult is only complete once simulationFinished is true.
/// </summary>
public class PhysicsSimulator
{
    /// <summary>
    /// Fraction of speed kept after bouncing off a cushion or a pocket jaw.
    /// </summary>
    private const float TABLE_LOSS = 0.85f;//耗散

    private TableLogicPoints tableLogicPoints;
    private List<PhysicsBall> physicsBalls;
    private List<PhysicsBall> physicsStoppedBalls;
    private PhysicsFrame currentFrame;
    private Thread calculateThread;

    public PhysicsSimulator(TableLogicPoints tableLogicPoints)
    {
        this.tableLogicPoints = tableLogicPoints;
        simulationFinished = false;
        physicsBalls = new List<PhysicsBall>();
        physicsStoppedBalls = new List<PhysicsBall>();
    }

    public bool simulationFinished { get; private set; }
    public bool breakBallFlag { get; private set; }
    public List<PhysicsFrame> simulationResult { get; private set; }

    /**************************  Public  **************************/
    public void BeginSimulation(float power, Vector3 hitPosition, bool breakBallFlag)
    {
        simulationResult = new List<PhysicsFrame>();
        this.breakBallFlag = breakBallFlag;

        // 获取在台面上的物理球
        var balls = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList;
        // Balls are collected in moveBallList order, and the first one collected is the one
        // struck. If no ball is on the table, indexing physicsBalls[0] throws.
        foreach (var item in balls)
        {
            if (item.isOnTable)
            {
                physicsBalls.Add(new PhysicsBall(item));
            }
        }

        physicsBalls[0].HitByForce(power, hitPosition);

        // 开始线程
        this.calculateThread = new Thread(this.calculation);
        this.calculateThread.Start();
    }


    /**************************  Private  **************************/
    // 线程
    private void calculation()
    {
        // Planned positions come first, then ball contacts, then cushion and pocket handling,
        // which may further move nextFramePos. Only after that does logging commit positions.
        // Pocketed balls are removed after logging, so the frame still records where they went in.
        while (!this.simulationFinished)
        {
            currentFrame = new PhysicsFrame();

            // 计算球的位置
            this.updateAllBallPosition();

            // 若球间碰撞
            this.handleBallToBallCollision();

            // 若球与边碰撞
            this.handleBallToTableCollision();

            // 放置球信息
            this.logBallPositions();

            // Debug.logBallsOverlap
            this.debugBallOverlap();

            // 移除停止移动的球
            if (physicsStoppedBalls.Count != 0)
            {
                foreach (var stoppedBall in physicsStoppedBalls)
                {
                    physicsBalls.Remove(stoppedBall);
                }
                physicsStoppedBalls.Clear();
            }

            // 是否结束线程
            this.simulationResult.Add(currentFrame);
            // The frame is added before this check, so the final frame is always stored. Pocketed
            // balls have already been removed, so they cannot keep the loop running.
            this.simulationFinished = !this.anyBallNeedUpdate();
        }
    }

    /* ----------  ball2ball ---------- */

    private bool anyBallNeedUpdate()
    {
        foreach (var ball in physicsBalls)
        {
            if (ball.IsNeedUpdate())
            {
                return true;
            }
        }
        return false;
    }

    private void debugBallOverlap()
    {
        // Warnings only. The numbers printed are list positions, not ball IDs.
        for (int i = 0; i < physicsBalls.Count - 1; ++i)
        {
            for (int j = i + 1; j < physicsBalls.Count; ++j)
            {
                var sqrDistance = (physicsBalls[i].thisFramePos - physicsBalls[j].thisFramePos).sqrMagnitude;

                if (Mathf.Approximately(sqrDistance, 4 * ColliderMgr.SQR_BALL_RADIUS))
                {
                    Debug.LogWarning(string.Format("Ball {0}/{1} contact.", i, j));
                }
                else if (sqrDistance < 4 * ColliderMgr.SQR_BALL_RADIUS)
                {
                    Debug.LogWarning(string.Format("Ball {0}/{1} interact.", i, j));
                }
            }
        }
    }

    private void handleBallToBallCollision()
    {
        // Every pair is tested, and the hits are queued ordered by their time within the frame.
        var collisionEvents = new Priority_Queue.SimplePriorityQueue<CollisionEvent>();

        for (int i = 0; i < physicsBalls.Count - 1; ++i)//遍历所有的球
        {
            for (int j = i + 1; j < physicsBalls.Count; ++j)
            {
                CollisionEvent collision = detectBallToBallCollision(physicsBalls[i], physicsBalls[j]);
                if (collision != null)
                {
                    collisionEvents.Enqueue(collision, collision.collisionTime);
                }
            }
        }

        if (collisionEvents.Count == 0)
        {
            return;
        }

        // Break mode applies only to the first frame with any contact. It resolves the first event
        // involving the white ball that the queue's enumeration yields through billiardBreak. The
        // other events of that frame are not resolved.
        if (breakBallFlag)
        {
            breakBallFlag = false;
            foreach (var item in collisionEvents)
            {
                if (item.containsWhiteBall)
                {
                    billiardBreak(item);
                    break;
                }
            }
        }
        else
        {
            doNormalCollision(collisionEvents);
        }
    }

    private void doNormalCollision(Priority_Queue.SimplePriorityQueue<CollisionEvent> collisionEvents)
    {
        // Resolves contacts earliest first. After each one, pending events related to it are
        // discarded. Both balls of the pair are then re-tested against every ball outside the
        // pair, and new hits are queued unless EqualsTo matches an event already processed. The
        // loop ends when the queue is empty.
        List<CollisionEvent> processedCollisions = new List<CollisionEvent>();
        List<CollisionEvent> relatedItems = new List<CollisionEvent>();

        while (collisionEvents.Count != 0)
        {
            var item = collisionEvents.Dequeue();
            cacheGameSound(item.Resolve());

            processedCollisions.Add(item);

            // 标明和谁相关了
            relatedItems.Clear();
            foreach (var currItem in collisionEvents)
            {
                if (item.RelatedTo(currItem))
                {
                    relatedItems.Add(currItem);
                }
            }

            // 去除已经处理的碰撞事件，和与已经处理过的事件相关的碰撞事件
            foreach (var currItem in relatedItems)
            {
                collisionEvents.Remove(currItem);
            }

            // 监测 处理过的事件
            var currentProcessItems = new PhysicsBall[] { item.ball1, item.ball2 };
            for (int i = 0; i < currentProcessItems.Length; ++i)
            {
                for (int j = 0; j < physicsBalls.Count; ++j)
                {
                    if (physicsBalls[j].ball.ballID == currentProcessItems[0].ball.ballID || physicsBalls[j].ball.ballID == currentProcessItems[1].ball.ballID)
                    {
                        continue;
                    }

                    CollisionEvent collision = detectBallToBallCollision(currentProcessItems[i], physicsBalls[j]);
                    if (collision != null)
                    {
                        bool haveRelated = false;
                        foreach (var currItem in processedCollisions)
                        {
                            if (collision.EqualsTo(currItem))
                            {
                                haveRelated = true;
                                break;
                            }
                        }

                        if (!haveRelated)
                        {
                            collisionEvents.Enqueue(collision, collision.collisionTime);
                        }
                    }
                }

            }
        }
    }

    private CollisionEvent detectBallToBallCollision(PhysicsBall ball1, PhysicsBall ball2)
    {
        // A quick reject. If the two balls together travel less than the gap between their
        // surfaces, they cannot meet. For example, centres 10 apart, diameter 2 and 3 units of
        // travel each give 6 < 8, so the result is null.
        if (ball1.framePositionDelta.magnitude + ball2.framePositionDelta.magnitude < ball1.DistanceWith(ball2) - ColliderMgr.BALL_DIAMETER)//被碰到的球是静止的
        {
            return null;
        }

        var time = detectCollision(
            ball1.thisFramePos, ball1.framePositionDelta,
            ball2.thisFramePos, ball2.framePositionDelta,
            ColliderMgr.SQR_BALL_RADIUS);

        if (time >= 0)
        {
            return new CollisionEvent(ball1, ball2, time);
        }

        return null;
    }

    /**
     * Detect time of collision between two balls, described by |B0-A0|^2 = 4R.
     * If collision not exit, return -1f;
     * r1, v1  --- frame position && velocity of ball 1
     * r2, v2  --- frame position && velocity of ball 2
     * sqrDistance --- the square of distance of two ball will step in. Normal two balls, use 4*R.
     */
    private float detectCollision(Vector2 r1, Vector2 v1, Vector2 r2, Vector2 v2, float sqrDistance)//碰撞检测
    {
        float a = Vector2.Dot(v1 - v2, v1 - v2);
        float b = Vector2.Dot(r1 - r2, v1 - v2);
        float c = Vector2.Dot(r1 - r2, r1 - r2);

        float delta = b * b - a * (c - 4 * sqrDistance);

        // b < 0 means the balls are closing. A non-positive delta means their paths never come
        // within the distance.
        if (delta > 0 && b < 0)//有碰撞
        {
            float deltaSqrt = Mathf.Sqrt(delta);
            float t = (-b - deltaSqrt) / a;

            if (t >= 0 && t <= 1)
            {
                return t;
            }
            else if (MathExt.FloatApproximately(t, 0))//无碰撞，已经处于临界的两个球，在t=0。防止浮点误差，则重新处理成t=0；t=1同理
            {
                return 0;
            }
            return -1;
        }

        return -1;
    }


    // 特殊情况 斯诺克开球
    private void billiardBreak(CollisionEvent collision)
    {
        // The ball with the bigger ID is treated as the white ball.
        PhysicsBall white = collision.biggerIDBall;
        PhysicsBall other = collision.smallerIDBall;
        other.BallCollision(white);

        // Contact point of the other ball along its own path at the collision time.
        Vector2 collisionPosition = other.thisFramePos + other.framePositionDelta * collision.collisionTime;

        Vector2 ballCollideDir = (white.thisFramePos - collisionPosition).normalized;
        
        white.UpdateVelocityAdjustment(collisionPosition);
        // The white ball keeps only the other ball's velocity component along the line joining it
        // to the contact point. The other ball then loses 1.17 times that.
        white.velocity = ballCollideDir * Vector2.Dot(other.velocity, ballCollideDir);
        white.CaculateVelocityAxle();

        other.UpdateVelocityAdjustment(collisionPosition);
        other.velocity = other.velocity - white.velocity * 1.17f;
        // The other ball's y velocity is forced to at least 0.021 in magnitude, keeping its sign,
        // with zero treated as positive.
        if (Mathf.Abs(other.velocity.y) < 0.021f)//避免最后静止不动
        {
            other.velocity.y = other.velocity.y < 0 ? -0.021f : 0.021f;
        }
        other.CaculateVelocityAxle();

        // The other ball is held at the contact point for this frame.
        other.nextFramePos = collisionPosition;
        cacheGameSound(ColliderMgr.GetBallCollideSound(other.velocity));

        NeighborBall.ResolveNeighborHit(white, physicsBalls);
    }

    /* ----------  ball2table ---------- */

    private void handleBallToTableCollision()//处理台边缘碰撞
    {
        for (int i=0; i<physicsBalls.Count; ++i)//遍历物理球
        {
            // Balls at rest, or whose planned position lies inside the inner table region, cannot
            // reach a cushion or pocket and are skipped.
            if (physicsBalls[i].velocity == Vector2.zero || tableLogicPoints.tableInsideRegion.Contains(physicsBalls[i].nextFramePos))
            {
                continue;
            }

            // Each walkList entry has four points: 0 to 2 is the cushion face, 0 to 1 the left
            // jaw, 2 to 3 the right jaw. The first contact found ends the search for this ball.
            for (int j = 0; j < tableLogicPoints.walkList.Count; j++)//行走带中心边缘碰撞处理
            {
                GeometryAlgorithm.Line2D centerLine = new GeometryAlgorithm.Line2D(tableLogicPoints.walkList[j][0], tableLogicPoints.walkList[j][2]);
                GeometryAlgorithm.Line2D leftLine = new GeometryAlgorithm.Line2D(tableLogicPoints.walkList[j][0], tableLogicPoints.walkList[j][1]);
                GeometryAlgorithm.Line2D rightLine = new GeometryAlgorithm.Line2D(tableLogicPoints.walkList[j][2], tableLogicPoints.walkList[j][3]);

                if (isCollideTableEdge(centerLine, physicsBalls[i]))
                {
                    handleTableEdgeCollision(centerLine, physicsBalls[i]);
                    break;
                }

                if (isCollideHoleEdge(leftLine, physicsBalls[i], true))
                {
                    handleCollideHoleEdge(leftLine, physicsBalls[i]);
                    break;
                }

                if (isCollideHoleEdge(rightLine, physicsBalls[i], false))
                {
                    handleCollideHoleEdge(rightLine, physicsBalls[i]);
                    break;
                }
            }

            // 物理让球碰袋子
            for (int j = 0; j < tableLogicPoints.GetHoleNumber(); j++)//球碰洞处理
            {
                if (isBallCollideHole(tableLogicPoints.GetHolePosition(j), tableLogicPoints.GetHoleRadius(j), physicsBalls[i]))
                {
                    handleBallCollideHole(j, physicsBalls[i]);
                    physicsBalls[i].ball.lastTouchID = -1;//撞袋子
                    cacheGameSound(GameSoundType.Pocket);
                    break;
                }
            }
        }
    }

    private void ballCollideEdge(PhysicsBall ball)
    {
        ball.ball.lastTouchID = -1;//撞边
        cacheGameSound(getCollideRailSounds(ball.velocity));
        ball.ball.TouchEdge();
    }

    // 碰洞
    private bool isBallCollideHole(Vector2 holePos, float radius, PhysicsBall ball)
    {
        return MathExt.LineSegmentCircleOverlap(ball.thisFramePos, ball.nextFramePos, holePos, radius);
    }

    // 球碰洞
    private void handleBallCollideHole(int holeID, PhysicsBall ball)
    {
        // 入洞
        Vector2 holdPosition = Vector2.zero;
        // Chooses where the ball disappears. It is the returned point if that lies on this frame's
        // path within 0.01. Otherwise it is the end of the path if that point lies almost straight
        // ahead, and else the start.
        Vector2 beInHolePos = MathExt.GetPedal2(ball.thisFramePos, ball.nextFramePos, tableLogicPoints.GetHolePosition(holeID));
        if (MathExt.PointOnLineSegment2D(ball.thisFramePos, ball.nextFramePos, beInHolePos, 0.01f))//垂足在里面，直接用垂足
        {
            holdPosition = beInHolePos;
        }
        else if (Vector2.Dot((ball.nextFramePos - ball.thisFramePos).normalized, (beInHolePos - ball.nextFramePos).normalized) > 0.9f)//认为最后一帧移动进洞，用nextPositioin
        {
            holdPosition = ball.nextFramePos;
        }
        else                                                                                                        //最后一帧移动到洞口外，用thisFramePosition
        {
            holdPosition = ball.thisFramePos;
        }
        ball.nextFramePos = holdPosition;

        ball.ClearRotation();
        // Equals the index this frame will take in simulationResult, since the frame is appended
        // after this call. The renderer sinks the ball when playback reaches it.
        ball.ball.inHoleUpdateIndex = simulationResult.Count;
        ball.ball.inHoleVelocity = ball.velocity;
        ball.ball.inHoleID = holeID;
        ball.velocity = Vector2.zero;

        // Queued rather than removed at once, so the loop over physicsBalls is not modified and
        // the pocket position is still logged.
        physicsStoppedBalls.Add(ball);
    }

    // 台边缘碰撞
    private bool isCollideTableEdge(GeometryAlgorithm.Line2D edge, PhysicsBall ball)//碰边
    {
        // Needs the path to cross the segment and velocity to point along the rotated edge normal,
        // so a ball already moving away is not bounced again.
        return MathExt.LineSegmentOverlap(edge.P0, edge.P1, ball.thisFramePos, ball.nextFramePos) &&
            Vector2.Dot(ball.velocity, MathExt.RotateVector(edge.vectorForm, -90)) > 0;
    }

    private void handleTableEdgeCollision(GeometryAlgorithm.Line2D edge, PhysicsBall ball)
    {
        Vector2 nextPosition = MathExt.LineSegmentOverlapPoint(edge.P0, edge.P1, ball.thisFramePos, ball.nextFramePos);
        // Up-spin is computed first because it reads the unmodified path and speed. The ball is
        // then placed at the crossing point, damped, mirrored, given a cushion push and a re-aimed
        // spin axis.
        ball.CaculateUpRotation(edge.P0, edge.P1);
        ball.nextFramePos = nextPosition;
        ball.velocity *= TABLE_LOSS;
        ball.velocity = MathExt.MirrorVector(ball.velocity, edge.direction);
        ball.UpdateVelocityAdjustment(nextPosition, true);
        ball.CaculateVelocityAxle(true);
        ballCollideEdge(ball);
    }

    // 洞边缘碰撞
    private bool isCollideHoleEdge(GeometryAlgorithm.Line2D holeEdge, PhysicsBall ball, bool isLeft)
    {
        return MathExt.LineSegmentOverlap(holeEdge.P0, holeEdge.P1, ball.thisFramePos, ball.nextFramePos) &&
            Vector2.Dot(ball.velocity, MathExt.RotateVector(holeEdge.vectorForm, isLeft? 90 : -90)) > 0;
    }

    private void handleCollideHoleEdge(GeometryAlgorithm.Line2D holeEdge, PhysicsBall ball)
    {
        // Same bounce as a cushion, but without the up-spin or push step.
        Vector2 nextPosition = MathExt.LineSegmentOverlapPoint(holeEdge.P0, holeEdge.P1, ball.thisFramePos, ball.nextFramePos);
        ball.velocity *= TABLE_LOSS;
        ball.velocity = MathExt.MirrorVector(ball.velocity, holeEdge.direction);
        ball.CaculateVelocityAxle();
        ball.nextFramePos = nextPosition;
        ballCollideEdge(ball);
    }

    /* ---------- Helpers ---------- */

    private GameSoundType getCollideRailSounds(Vector2 velocity)
    {
        // The thresholds are on squared speed, so they correspond to speeds above 0.3, 0.2 and
        // 0.1.
        float v = velocity.sqrMagnitude;
        if (v > 0.09f)
        {
            return GameSoundType.CollideRailHigh;
        }
        else if (v > 0.040000003f)
        {
            return GameSoundType.CollideRailMedium;
        }
        else if (v > 0.010000001f)
        {
            return GameSoundType.CollideRailLow;
        }
        else
        {
            return GameSoundType.CollideRailTiny;
        }
    }

    // 更新球信息
    private void updateAllBallPosition()//为球分配新的位置
    {
        foreach (var ball in physicsBalls)
        {
            ball.CalculateNextFramePos();
        }
    }
    // 纪录信息
    private void logBallPositions()
    {
        int updateIndex = simulationResult.Count;
        for (int j = 0; j < physicsBalls.Count; ++j)
        {
            // Balls neither moving nor spinning are not recorded, and the renderer then leaves
            // them unchanged.
            if (!physicsBalls[j].isMoved && !physicsBalls[j].haveRotation)
            {
                continue;
            }

            // The up-spin rotation is applied on top of the stored one. A moving ball is also
            // rolled by the arc angle its travel covers, about an axis across its travel.
            Quaternion rotation = physicsBalls[j].GetRotation() * physicsBalls[j].rotation;

            if (physicsBalls[j].isMoved)
            {
                // 翻滚
                var rollAxle = MathExt.RotateVector(physicsBalls[j].framePositionDelta, 90);
                var angle = MathExt.GetCircleArcRadian(physicsBalls[j].framePositionDelta.magnitude, ColliderMgr.BALL_RADIUS) * Mathf.Rad2Deg;
                rotation = Quaternion.AngleAxis(angle, ColliderMgr.BallPlaneToWorldDirection(rollAxle)) * rotation;

                physicsBalls[j].ApplyFrameMotion(rotation);
            }

            // The recorded position is thisFramePos after the commit, so it is the new position. A
            // ball that only spins records a rotation without storing it.
            currentFrame.AddBallPosition(physicsBalls[j].ball.ballID, new BallPosParam(physicsBalls[j].thisFramePos.x,
                physicsBalls[j].thisFramePos.y, rotation));
        }
    }

    private void cacheGameSound(GameSoundType gameSound)
    {
        // Sounds attach to the frame being built, so they play when playback reaches that frame.
        currentFrame.AddSound(gameSound);
    }
}
