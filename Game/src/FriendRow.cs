/*
 * Shows one friend in the list with name, avatar and a battle-request button, and can open that
 * friend's personal data panel. Player info is requested through the SDK and answered through a
 * shared handler that each enabled row subscribes to. Every subscribed row therefore sees every
 * response, and gotPlayerInfo keeps only the one for its own friend.
 */
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.UI;

public class FriendRow : MonoBehaviour
{
    public Text nameText;
    public PlayerAvatarDisplay avatarDisplay;
    public Sprite defaultAvatar;
    public Button friendBattleRequestButton;

    private SocialFriend data ;

    public void Initialize(SocialFriend data)
    {        
        this.data = data;
        nameText.text = data.name ;

        // Falls back to the default sprite when the avatar string is null or empty.
        if (!string.IsNullOrEmpty(data.avatar))
            avatarDisplay.Initialize(data.avatar);
        else
            avatarDisplay.GetComponent<Image>().sprite = defaultAvatar;

        friendBattleRequestButton.interactable = FriendSystem.instance.CanRequestFriendBattle(data);
    }
    
    public void GetPlayerInfo()
    {
        // Nothing is returned here; the answer arrives later in gotPlayerInfo, and only if this
        // row is still enabled then.
        PVPSdk.Social.OpGetAppPlayerInfo(data.playerInfoAccessToken, 5f);
    }

    public void RequestFriendBattle()
    {
        // The button is switched off before submitting so repeated taps send one challenge.
        friendBattleRequestButton.interactable = false;
        FriendSystem.instance.LogFriendBattleRequest(data);
        PVPSdk.Social.OpSubmitChallenge(1, data.playerId); 
    }


    void gotPlayerInfo(int errorCode, AppPlayerInfo info)
    {
        if(errorCode != 0)
        {
            Debug.LogWarning("Get player info error with code " + errorCode);
            return;
        }

        // The panel-type check stops a second personal data panel from being pushed on top of one
        // already showing.
        if(info.playerId == data.playerId && !UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.PersonalDataPanel))
        {
            BasePanel picturePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel);
            PersonalDataPanel personalDataPanel = picturePanel.panel.GetComponent<PersonalDataPanel>();
            personalDataPanel.Initialize(new AppPlayerInfoAdapter(info));
        }
    }

    void OnEnable()
    {
        PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler += gotPlayerInfo;
    }

    void OnDisable()
    {
        PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler -= gotPlayerInfo;
    }
}
