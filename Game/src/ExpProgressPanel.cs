/*
 * Animates an experience bar from an old total to a new one, one level at a time. ExpRise splits
 * the gain into per-level segments, each holding a start, an end and the fraction of that level it
 * covers. Update draws these segments using real time. Between segments it plays the level-up
 * animation and stops drawing until LevelUpAnimEnd resets the bar and moves to the next segment.
 * After the last segment, a one-second delay plays the exit animation, and ExitEnd asks the
 * settlement panel to show its cue suggestion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ExpProgressPanel : MonoBehaviour {
    public Image line;
    public Text progress;
    public Text levelText;
    public Animator animator;

    private float oldExp;
    private float newExp;
    private int expListIndex;
    private float updateBeginTime;
    private float levelUpTime = 2.0f;
    private List<float[]> expList = new List<float[]>();

    /// <summary>
    /// 设置起始的经验
    /// </summary>
    /// <param name="exp">起始经验值</param>
    public void Init(int exp){
        SetExp(exp);
        animator.Play("Anim_ExpProgress-In");
    }

    /// <summary>
    /// 状态一：经验条增长到结束状态
    /// </summary>
    /// <param name="oldExp"></param>
    /// <param name="newExp"></param>
    public void ExpRise(int oldExp, int newExp)
    {
        this.oldExp = oldExp;
        this.newExp = newExp;

        LevelExpConfigTable table = RuntimeGameConfigs.instance.levelExp;

        int startLevel = table.GetLevelByExp(oldExp);
        int endLevel = table.GetLevelByExp(newExp);

        //升级过程中的，按级别处理
        expList.Clear();
        float[] expData = null;
        int minExp = 0, maxExp = 0;

        for (int level = startLevel; level <= endLevel; level++)
        {
            //构造3个单位的数组，分别是区间的min,max和增长的速度
            expData = new float[3];

            // Level 1 starts at 0; any other level starts where the level below ends, so
            // GetExpByLevel is used as a level's upper bound.
            minExp = level == 1 ? 0 : table.GetExpByLevel(level - 1);
            maxExp = table.GetExpByLevel(level);

            //设置最小值
            expData[0] = minExp;
            //设置最大值
            expData[1] = maxExp;

            //如果是第一级，起始值是oldExp
            if (level == startLevel)
            {
                expData[0] = oldExp;
            }
            //如果是最后一级，最终值是newExp
            if (level == endLevel)
            {
                expData[1] = newExp;
            }
            
            //增长速率
            expData[2] = (expData[1] - expData[0]) / (maxExp - minExp);
            expData[2] = Mathf.Clamp01(expData[2]);

            expList.Add(expData);
        }

        expListIndex = 0;
        updateBeginTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // updateBeginTime is parked at float.MaxValue while waiting for the level-up animation or
        // the exit, which stops all drawing until LevelUpAnimEnd restarts the clock.
        if (updateBeginTime > Time.realtimeSinceStartup || expListIndex >= expList.Count) return;

        float[] segment = expList[expListIndex];

        // A segment takes levelUpTime times its fraction, so the bar always moves at a full level
        // per levelUpTime; half a level takes 1 second.
        // A segment with no exp to add (rate 0) is at its end at once.
        float currentExp = segment[2] == 0 ? segment[1] : ((Time.realtimeSinceStartup - updateBeginTime) / (levelUpTime * segment[2])) * (segment[1] - segment[0]) + segment[0];
        currentExp = Mathf.Clamp(currentExp, segment[0], segment[1]);
        
        SetExp(currentExp);

        // The exact comparison works because the value was clamped to the segment end just above.
        if (currentExp == segment[1])
        {
            updateBeginTime = float.MaxValue;

            // Only segments before the last end in a level-up; the last one starts the exit.
            if (expListIndex < expList.Count - 1)
            {
                ShowLevelUpAnim();
            }
            else
            {
                StartCoroutine(DelayExit());
            }
        }
    }

    /// <summary>
    /// 状态二：升级闪烁
    /// </summary>
    private void ShowLevelUpAnim()
    {
        animator.Play("Anim_ExpProgress-LevelUp");
    }

    /// <summary>
    /// 升级闪烁结束后，重新开始下一波更新
    /// </summary>
    public void LevelUpAnimEnd()
    {
        //先关掉，让闪烁的galaxy回到原来的位置
        gameObject.SetActive(false);
        //然后重置进度条
        Color color = line.color;
        color.a = 1;
        line.color = color;

        line.transform.localScale = Vector3.one;

        line.fillAmount = 0;

        //再重启动
        gameObject.SetActive(true);
        //重置下一次的更新开始时间
        updateBeginTime = Time.realtimeSinceStartup;
        // Advancing only after the reset is what lets Update resume on the next segment's range.
        expListIndex++;
    }

    /// <summary>
    /// 状态三，直接退出
    /// </summary>
    private IEnumerator DelayExit()
    {
        yield return new WaitForSeconds(1.0f);
        animator.Play("Anim_ExpProgress-Out");
    }

    public void ExitEnd()
    {
        SettlementPanel panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) as SettlementPanel;
        panel.ShowCueSuggestion();
        
    }

    /// <summary>
    /// 应当显示同等级的slider
    /// </summary>
    /// <param name="exp"></param>
    private void SetExp(float exp)
    {
        LevelExpConfigTable table = RuntimeGameConfigs.instance.levelExp;

        //显示的等级是几就是几，1级的话经验是0，但是显示1级而不是0级
        int level = table.GetLevelByExp((int)Mathf.Ceil(exp));

        levelText.text = string.Format(RuntimeGameConfigs.instance.text.GetText(1020), level);

        int minExp = level == 1 ? 0 : table.GetExpByLevel(level - 1);
        int maxExp = table.GetExpByLevel(level);
        // e.g. exp 150 in a level spanning 100 to 200 gives 0.5, shown as 50%.
        float rate = 1.0f * (exp - minExp) / (maxExp - minExp);

        rate = Mathf.Clamp01(rate);

        // Truncating instead of rounding keeps the text at 99% until the bar is full.
        progress.text = (int)(rate * 100) + "%";
        line.fillAmount = rate;
    }

}
