/*
 * Drives a pull-back power slider for the cue. Dragging it moves a cue sprite down a track, fades
 * a background image and pulls the guide-line cue; releasing the pointer turns the slider value
 * into shot power and starts the hit. The constructor subscribes to hit-end and white-ball
 * placement events, so Dispose must be called to unsubscribe, and Init must run before any slider
 * callback because it wires the listeners and caches positions. A release goes through
 * StrikingCue, then PreHitBall, then ShowCueHitBall, whose tween completion makes the real HitBall
 * call. Round numbers allow at most one strike per round and drop releases from presses made in an
 * earlier round.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PvPPanelPowerSlider
{
    private SliderExt powerSlider;
    private Transform powerSlideCue;
    private Image powerSlideBg;
    private PvpCue pvpCue;
    /// <summary>
    /// Local-space distance the cue sprite travels between slider value 1 (no pull) and value 0
    /// (full pull).
    /// </summary>
    private float powerSlideLength = 468f;
    private float powerSlideMaxY;
    /// <summary>
    /// Background alpha at value 1, on a 0–255 scale.
    /// </summary>
    private int powerSlideBgAlpha = 155;
    public bool hitInPowerSlide;
    private int powerSlideTouchRount;
    private float slideInitX;
    private Tweener tweener;
    /// <summary>
    /// Round in which the last strike was issued; it is -1 until the first strike.
    /// </summary>
    private int hitBallRount = -1;
    private float shownXPos;
    private float hidenXPos;
    private Tweener showTweener;

    /// <summary>
    /// Placing the white ball slides the slider out of view, and finishing placement slides it back
    /// in.
    /// </summary>
    public PvPPanelPowerSlider()
    {
        SingleClass<BallOneHit>.GetInstance().oneHitEndEvent += KillCueTween;
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation.putWhiteBallBeginEvent += disablePowerSlider;
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation.putWhiteBallEndEvent += enablePowerSlider;
    }

    public void Dispose()
    {
        SingleClass<BallOneHit>.GetInstance().oneHitEndEvent -= KillCueTween;
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation.putWhiteBallBeginEvent -= disablePowerSlider;
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation.putWhiteBallEndEvent -= enablePowerSlider;

    }

    public void Init(Transform panel)
    {
        powerSlider = panel.FindChild("PowerSlider").GetComponent<SliderExt>();
        powerSlideCue = panel.FindChild("PowerSlider/Background/Cue");
        powerSlideBg = panel.FindChild("PowerSlider/Background/Image_Hit3").GetComponent<Image>();
        pvpCue = panel.FindChild("GuideLines/NewGuideLines/CueSprite").GetComponent<PvpCue>();

        powerSlider.onValueChanged.AddListener(SlideOnValueChange);
        powerSlider.onPointerUp = StrikingCue;
        powerSlider.onPointerDown = PowerSlideDown;
        // slideInitX and hidenXPos both take the starting x, so the slider starts hidden and the
        // shown position is 206 units to the right.
        slideInitX = powerSlider.transform.localPosition.x;

        hidenXPos = powerSlider.transform.localPosition.x;
        shownXPos = hidenXPos + 206;

        // The cue's starting y is taken as the top of the track, matching value 1.
        powerSlideMaxY = powerSlideCue.localPosition.y;
        hitBallRount = -1;
    }


    public void ShowPowerSlider(bool show)
    {
        // Kills a slide still running so that two tweens don't drive the same x at once.
        if (showTweener != null && !showTweener.IsComplete())
        {
            showTweener.Kill();
        }
       showTweener= powerSlider.transform.DOLocalMoveX(show ? shownXPos : hidenXPos, 0.3f).SetEase(Ease.Linear).OnComplete(()=>
        {
            // Each slide ends with the value reset to 1, the no-pull end.
            powerSlider.value = 1f;
        });
    }

    void PowerSlideDown(object param)
    {
        // Records the round of the press so that StrikingCue can reject a release that belongs to
        // an earlier round.
        powerSlideTouchRount = SingleClass<BallOneMatch>.GetInstance().round;
    }

    void SlideOnValueChange(float value)
    {
        hitInPowerSlide = true;

        Vector3 cueLocalPos = powerSlideCue.localPosition;
        // Worked values: value 1 gives maxY, value 0.5 gives maxY - 234, and value 0 gives maxY -
        // 468.
        float posY = powerSlideMaxY - (1f - value) * powerSlideLength;
        // Clamps y to [maxY - 468, maxY] in case the value falls outside 0..1.
        posY = posY > powerSlideMaxY ? powerSlideMaxY : (posY < (powerSlideMaxY - powerSlideLength) ? (powerSlideMaxY - powerSlideLength) : posY);
        cueLocalPos.y = posY;
        powerSlideCue.localPosition = cueLocalPos;

        Color color = powerSlideBg.color;
        // Alpha runs from 0 at value 0 up to 155/255, about 0.61, at value 1.
        color.a = value * powerSlideBgAlpha / 255f;
        powerSlideBg.color = color;

        pvpCue.PullCue(value);
    }

    void StrikingCue(object param)
    {
        // Ignores the release while the slider is hidden or still within 10 units of its hidden x,
        // for example in the middle of the show slide.
        if (powerSlider.transform.localPosition.x <= slideInitX + 10)
            return;

        if (powerSlideTouchRount != SingleClass<BallOneMatch>.GetInstance().round || SingleClass<BallOneHit>.GetInstance().oneHitTimeOut)
            return;


        // The pull is 1 - value, raised to 1.5: value 0.5 gives about 0.354 and value 0 gives 1.
        // Value 1 gives 0, which is rejected below.
        float powerValue = Mathf.Pow((1 - powerSlider.value), 1.5f);
        if (powerValue <= 0)
            return;

        if (hitBallRount == SingleClass<BallOneMatch>.GetInstance().round)
            return;

        hitBallRount = SingleClass<BallOneMatch>.GetInstance().round;

        if (SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial)
        {
            if (ToturialPanel.toturialStep == 3)
            {
                ((SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel)) as PvPPanel).StopToturialAnim();
            }
        }

        int cueID = SingleClass<BallOneMatch>.GetInstance().GetSelfCueID();

        // For example, min 100, max 500 and force 50 give 300, and with a pull factor of 0.354
        // that becomes about 106.
        float hitPower = maxPower(cueID) * powerValue;

        SingleClass<BallOneHit>.GetInstance().PreHitBall(hitPower, cueID, SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.sightPosition);
        ShowCueHitBall(hitPower, SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.sightPosition);
        pvpCue.LockPullCue();
        // Moves the slider back to no pull once the shot is committed.
        powerSlider.value = 1f;
    }

    /// <summary>
    /// Slides the cue sprite to its minimum x over 0.12 s, with an update that ignores time scale.
    /// The hit, the UI hiding and the cue unlock run only when that tween completes, so killing the
    /// tween first stops all of them.
    /// </summary>
    public void ShowCueHitBall(float power, Vector3 hitPos)
    {

        var pos = pvpCue.transform.localPosition;
        pos.x = pvpCue.GetMinX();
        tweener = pvpCue.transform.DOLocalMove(pos, 0.12f).SetUpdate(true).SetEase(Ease.Linear);

        TweenCallback callback = () =>
        {
            SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.HitBall(power, hitPos);

            var pvPPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
            pvPPanel.HideOperationUI();
            pvPPanel.pvpPanelAssignHole.ShowHitEndAnim();
            pvpCue.UnlockPullCue();
        };
        tweener.OnComplete(callback);

    }

    public void SetPowerSlideEnable(bool enable)
    {
        powerSlider.enabled = enable;
    }

    /// <summary>
    /// Runs on the hit-end event and kills a strike animation that has not finished, so its
    /// completion callback never fires.
    /// </summary>
    public void KillCueTween(bool hitTimeOut)
    {
        if ((tweener!=null)&&(!tweener.IsComplete()))
        {
            tweener.Kill();
            tweener = null;
        }
    }

    float maxPower(int cueID)
    {
        // Both limits are read from config as integers, and int.Parse throws if either one is not
        // an integer.
        int maxPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMaxPower"));
        int minPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMinPower"));
        var cueConfig = CueManager.GetCueConfig(cueID);
        // Cue force acts as a percentage between the limits: force 0 gives the minimum, 100 gives
        // the maximum, and Mathf.Lerp clamps anything above 100 to the maximum.
        return Mathf.Lerp(minPower, maxPower, cueConfig.force * 0.01f);
    }

    private void enablePowerSlider() {
        ShowPowerSlider(true);
    }

    private void disablePowerSlider(Vector2 whiteBallPos) {
        ShowPowerSlider(false);
    }
}
