/*
 * Fills one leaderboard row from a member record and opens a personal data panel for that player
 * when asked. Initialize writes the rank, name, level, country, avatar and the score for the
 * chosen board. It uses the chip and won collections built in Awake so that only the matching
 * score widgets show. GetPlayerInfo either opens the local player's own panel directly or sends a
 * request whose answer arrives through the shared SDK handler in gotPlayerInfo. Every subscribed
 * row receives that answer, so each one filters it by player id.
 */
using EnhancedUI.EnhancedScroller;
using PVPSdk;
using PVPSdk.PVP.Handler;
using PVPSdk.Leaderboards;
using UnityEngine.UI;
using UnityEngine;
using System;

/// <summary>
/// This is our scroller's cell view holder which will be holding the
/// cell view prefab. We'll set some of it's values when the scroller
/// tells us it wants to see certain cell view types.
/// </summary>
public class LeaderboardRow : EnhancedScrollerCellView
{
    public Text ranking;
    public Text nameText;
    public Text level;
    public Text chipNumber;
    public Text wonNumber;

    public Image rankingImg;

    public Image avatar;
    public Image division;
    public Image chipIcon;
    public CountryCodeIcon countryCodeIcon;
    public Sprite[] highRankSprites;
    public PlayerAvatarDisplay avatarDisplay;
    public Sprite defualtAvatar;


    /// <summary>
    /// Built in Awake from the serialized chip text and icon, so Initialize must not run before
    /// Awake.
    /// </summary>
    private MonoBehaviourCollection chipContent;
    private MonoBehaviourCollection wonContent;
    //texts, image that linked to chip only

    private LeaderboardMemberinfo data;
    //save the value so we can use it in other function like OnClick 


    public void Initialize(LeaderboardMemberinfo data, LeaderboardType type)
    {
        // Removing before adding keeps exactly one subscription when a reused row is initialized
        // many times; OnDestroy removes it for good.
        PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler -= gotPlayerInfo;
        PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler += gotPlayerInfo;
        this.data = data;

        // Orders up to the sprite count get a medal image: with three sprites, order 2 uses
        // highRankSprites[1], while order 4 is written as text.
        if (data.order <= highRankSprites.Length)
        {
            ranking.enabled = false;
            rankingImg.sprite = highRankSprites[data.order - 1];
            rankingImg.enabled = true;
        }
        else
        {
            ranking.text = data.order.ToString();
            ranking.enabled = true;
            rankingImg.enabled = false;
        }
        nameText.text = data.name;
        level.text = data.level.ToString();
        countryCodeIcon.Change(data.countryCode);

        // avatar display
        if (!string.IsNullOrEmpty(data.avatar))
        {
            avatarDisplay.Initialize(data.avatar);
        }
        else
        {
            avatarDisplay.GetComponent<Image>().sprite = defualtAvatar;
        }

        switch (type)
        {
            case LeaderboardType.CHIP:
                // Chip scores are cast to uint before formatting; won scores are formatted as they
                // are.
                chipNumber.text = Util.FormatDigit(((uint)data.score).ToString());
                chipContent.enabled = true;
                wonContent.enabled = false;
                break;
            case LeaderboardType.WON:
                wonNumber.text = Util.FormatDigit(data.score.ToString());
                chipContent.enabled = false;
                wonContent.enabled = true;
                break;
            default:
                throw new ArgumentException("Should never here.");
        }
    }

    void Awake()
    {
        chipContent = new MonoBehaviourCollection();
        chipContent.Add(chipNumber, chipIcon);
        wonContent = new MonoBehaviourCollection();
        wonContent.Add(wonNumber);
    }
    private void OnEnable()
    {
        
    }
    private void OnDisable()
    {
        
    }

    private void OnDestroy()
    {
        PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler -= gotPlayerInfo;
    }
    

    public void GetPlayerInfo()
    {
        // The local player needs no server round trip; their panel is filled from local data.
        if (data.playerId != PVPGlobal.localAppPlayer.playerId)
        {
            PVPSdk.Social.OpGetAppPlayerInfo(data.playerInfoAccessToken);
        }
        else
        {
            PersonalDataPanel personalDataPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel).panel.GetComponent<PersonalDataPanel>();
            personalDataPanel.InitializeAsLocalUserInformation(true);
        }

    }

    private void gotPlayerInfo(int errorCode, AppPlayerInfo appPlayerInfo)
    {
        // A nonzero error code only logs a warning, and nothing is opened.
        if (errorCode != 0)
        {
            Debug.LogWarning("Get player info error with code " + errorCode);
            return;
        }

        if (data == null)
        {
            Debug.LogError("Error:" + ranking.text);
        }

        // Only a response for this row's player opens the panel, and the current-panel check keeps
        // a second matching row from pushing another copy.
        if (appPlayerInfo.playerId == data.playerId && !SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.PersonalDataPanel))
        {
            PersonalDataPanel personalDataPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel).panel.GetComponent<PersonalDataPanel>();
            personalDataPanel.Initialize(new AppPlayerInfoAdapter(appPlayerInfo), true);
        }
    }
}
