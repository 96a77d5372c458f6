/*
 * Plays in-match guide animations for the English control and for chat. The chat guide listens to
 * the match's player-change event while enabled. It fires only on the rival's turn, outside
 * offline matches, until the guide is recorded as seen.
 */
using UnityEngine;
using System.Collections;

//对战内引导
public class PvPGuide : MonoBehaviour {
    public Animator chatAnim;
    public Animator englishAnim;
    private int showCount = 0;

    private bool shouldShowChatGuide = false;
    private int showTime = 3;
    
    public void ShowEnglishGuide()
    {
        englishAnim.SetBool("start", true);
        ChangeGuideData(englishAnim);
    }

    public void ShowChatGuide()
    {
        if (!shouldShowChatGuide || SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn
             || SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
            return;
        
        chatAnim.SetBool("start", true); ChangeGuideData(chatAnim);
    }

    void OnEnable()
    {
        // Local matches never show the chat guide; otherwise it shows only while the stored flag
        // is false.
        if (SingleClass<BallOneMatch>.GetInstance().isLocalMatch)
        {
            shouldShowChatGuide = false;
        }
        else
        {
            shouldShowChatGuide = !FrontEndUserData.pvpGuide;
        }

        SingleClass<BallOneMatch>.GetInstance().changePlayerEvent += ShowChatGuide;
    }

    void OnDisable()
    {
        SingleClass<BallOneMatch>.GetInstance().changePlayerEvent -= ShowChatGuide;
    }

    //修改引导界面的数据
    private void ChangeGuideData(Animator anim)
    {
        showCount++;

        // Both guides share one count, so two showings of any kind, e.g. one English and one chat,
        // mark the guide seen and stop further chat guides.
        if (showCount >= 2)
        {
            FrontEndUserData.pvpGuide = true;
            shouldShowChatGuide = false;
        }

        StartCoroutine(ShowEnd(anim));
    }

    IEnumerator ShowEnd(Animator anim)
    {
        yield return new WaitForSeconds(showTime);
        anim.SetBool("end", true);
    }
}
