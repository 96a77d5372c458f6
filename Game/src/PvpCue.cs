/*
 * Shows the cue sprite in the UI and slides it horizontally as the player pulls back. Enabling it
 * picks the sprite, sets its opacity and unlocks pulling.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PvpCue : MonoBehaviour
{
    private const int MAXX = 860;
    private const int MINX = 461;

    public SpriteCollection cueSprites;
    public Image[] guideLines;
    public bool isTutorailCue;

    private bool locking = false;

    void OnEnable()
    {
        ShowCurrCue();
        ShowCueTransparent();
        locking = false;
    }

    public void ShowCurrCue(int cueID = -1)
    {
        // -1 means the current cue: cue 1 in tutorials, otherwise the match's current cue.
        if (cueID == -1)
        {
            if (SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial)
            {
                cueID = 1;
            }
            else
            {
                cueID = SingleClass<BallOneMatch>.GetInstance().GetCurrCueConfig().id;
            }
        }
        GetComponent<Image>().sprite = cueSprites.GetSpriteByName(CueManager.GetCueConfig(cueID).spriteName);
    }

    public void PullCue(float value)
    {
        if (locking)
        {
            return;
        }

        value = Mathf.Clamp01(value);
        var pos = transform.localPosition;
        // 0 places the cue at x 860, 1 at x 461, and 0.5 at 660.5. Calls are ignored while locked.
        pos.x = Mathf.Lerp(MINX, MAXX, 1 - value);
        transform.localPosition = pos;
    }

    public float GetMinX()
    {
        return MINX;
    }

    public void LockPullCue()
    {
        locking = true;
    }

    public void UnlockPullCue()
    {
        locking = false;
    }

    // 展示球杆半透明
    private void ShowCueTransparent()
    {
        var cueImage = GetComponent<Image>();
        var color = cueImage.color;
        // Full opacity only on the local player's turn or in an offline match, and never for the
        // tutorial cue. Otherwise alpha is 0.5, and the guide lines copy the same colour.
        color.a = ((SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn || SingleClass<BallOneMatch>.GetInstance().isOfflineMatch) && !isTutorailCue) ? 1f : 0.5f;
        cueImage.color = color;

        for (int i = 0; i < guideLines.Length; ++i)
        {
            guideLines[i].color = color;
        }
    }
}
