/*
 * Plays the experience breakdown on the settlement screen. Show stores the experience earned per
 * action and the target total, and displays the base amount. ShowExpAnim then runs two coroutines
 * side by side. One spawns a row for each bonus action, one per second. The other counts the
 * number up to the target, taking half a second per row.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettlementExpPanel : MonoBehaviour
{
    public Text expText;
    public GameObject addObj;
    public Animator animator;

    /// <summary>
    /// The value persists between calls: if a later dictionary has no Base entry, the previous
    /// value stays.
    /// </summary>
    private int baseExp;
    private Dictionary<BallOneMatch.ExpAction, int> expDic;
    private int addExp;
    private float oneExpDataTime = 1f;

    public void Show(Dictionary<BallOneMatch.ExpAction, int> expDic, int addExp)
    {
        this.expDic = expDic;
        this.addExp = addExp;

        if (expDic.ContainsKey(BallOneMatch.ExpAction.Base))
        {
            baseExp = expDic[BallOneMatch.ExpAction.Base];
        }
        expText.text = baseExp.ToString();
    }

    public void ShowExpAnim()
    {
        // Rows are counted only for entries with a positive value other than Base, the same filter
        // ShowAddData uses, so the counter's duration matches the number of rows spawned.
        int count = GetExpDataCount();
        StartCoroutine(ShowAddData());
        StartCoroutine(ShowAddExp(count * 0.5f));
    }

    private int GetExpDataCount()
    {
        int dataCount = 0;
        foreach (KeyValuePair<BallOneMatch.ExpAction, int> kv in expDic)
        {
            if (kv.Value > 0 && kv.Key != BallOneMatch.ExpAction.Base)
                ++dataCount;
        }
        return dataCount;
    }

    private IEnumerator ShowAddData()
    {
        Transform tran = null;
        ExpConfigTable expTable = RuntimeGameConfigs.instance.exp;
        foreach (KeyValuePair<BallOneMatch.ExpAction, int> kv in expDic)
        {
            if (kv.Value > 0 && kv.Key != BallOneMatch.ExpAction.Base)
            {
                tran = Instantiate(addObj).transform;
                tran.gameObject.SetActive(true);
                // Each row shows the action name and its amount, then "x " followed by the
                // experience table's result for that pair.
                tran.FindChild("Data").GetComponent<Text>().text = kv.Key.ToString() + ' ' + kv.Value;
                tran.FindChild("Added").GetComponent<Text>().text = "x " + expTable.GetExpData(kv.Key, kv.Value);
                tran.SetParent(transform);
                tran.localScale = Vector3.one;
                tran.GetComponent<Animator>().enabled = true;
                yield return new WaitForSeconds(oneExpDataTime);
            }
        }
        // This runs only after every row has been spawned and waited on.
        animator.SetBool("Out", true);
    }

    public void ShowExpProgress()
    {
        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) as SettlementPanel).ShowExpProgress();
    }

    private IEnumerator ShowAddExp(float totalTime)
    {
        int currShowExp = baseExp;
        // Elapsed time uses realtimeSinceStartup, which Time.timeScale does not affect.
        float startTime = Time.realtimeSinceStartup;
        while (currShowExp < addExp)
        {
            // Elapsed time is scaled linearly from baseExp to addExp. For example, with baseExp
            // 100, addExp 160 and totalTime 2, one second in gives 130. The clamp stops at addExp,
            // which ends the loop; if addExp is not above baseExp the loop never runs.
            currShowExp = (int)((Time.realtimeSinceStartup - startTime) / totalTime * (addExp - baseExp)) + baseExp;
            currShowExp = currShowExp > addExp ? addExp : currShowExp;
            expText.text = currShowExp.ToString();
            yield return new WaitForSeconds(0.03f);
        }
    }
}
