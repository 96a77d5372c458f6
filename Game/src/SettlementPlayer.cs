/*
 * Fills one player's row on the match result screen with their name, winner marker, cue picture,
 * cue quality badge and cue name, and for real players also the avatar. Show handles a real
 * player, ShowRobot handles a robot and starts a delayed chat bubble, and ShowOfflineInfo takes
 * the local player's cue from BallOneMatch. Each of these paths hands a cue id to
 * initializeCueInformation, which looks up the cue config and sets the sprites from the two
 * collections.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SettlementPlayer : MonoBehaviour {

    public Text playerName;
    public PlayerAvatarDisplay avatarDisplay;
    public GameObject winerIcon;
    public Image cueImage;
    public Image cueQualityImage;
    public Text cueName;
    public Text roomMsg;

    public SpriteCollection cueSprites;
    public SpriteCollection cueQualitySprites;

    public void Show(IAppPlayerInfo userInfo, bool isWin)
    {

        if (userInfo != null)
        {
            playerName.text = userInfo.name;
        }

        winerIcon.SetActive(isWin);
        // A null player has no cue or avatar to show.
        if (userInfo == null) {
            return;
        }
        initializeCueInformation(new UserCustomDataGetter(userInfo).cueManager.usingCue);

        // If the avatar string is empty, the avatar display is left as it was.
        if (!string.IsNullOrEmpty(userInfo.avatar)) {
            avatarDisplay.Initialize(userInfo.avatar);
        }
    }

    public void ShowRobot(IAppPlayerInfo robot, bool isWin)
    {
        if (robot != null)
        {
            playerName.text = robot.name;
        }

        winerIcon.SetActive(isWin);
        initializeCueInformation(new UserCustomDataGetter(robot).cueManager.usingCue);

        // 机器人闲聊框
        StartCoroutine(ShowRobotRoomMsg());
    }

    IEnumerator ShowRobotRoomMsg()
    {
        // The robot's bubble appears six seconds after the result shows. Unity stops this
        // coroutine if the object is destroyed or deactivated first.
        yield return new WaitForSeconds(6f);
        ShowRoomMsg(false);
    }

    public void ShowOfflineInfo(bool isWin)
    {
        winerIcon.SetActive(isWin);
        initializeCueInformation(BallOneMatch.GetInstance().GetSelfCueID());
    }

    public void ClickAddBtn()
    {

    }

    public void ShowRoomMsg(bool isRematch)
    {
        // The bubble is shown only when the config text is non-empty, and nothing here hides it
        // again.
        int textId = isRematch ? 1063 : 1064;
        string message = RuntimeGameConfigs.instance.text.GetText(textId);
        if (!string.IsNullOrEmpty(message))
        {
            roomMsg.transform.parent.gameObject.SetActive(true);
            roomMsg.text = message;
        }
    }

    void initializeCueInformation(int cueID)
    {
        var cueConfig = CueManager.GetCueConfig(cueID);
        cueImage.sprite = cueSprites.GetSpriteByName(cueConfig.spriteName);
        cueQualityImage.sprite = cueQualitySprites.GetSpriteByName(cueConfig.qualitySpriteName);
        cueName.text = cueConfig.displayName;
    }
}
