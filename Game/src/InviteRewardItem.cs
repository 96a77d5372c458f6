/*
 * One invite milestone row, where the config id doubles as the number of invited players needed;
 * claiming refreshes the row in place.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MultiImageButton))]
public class InviteRewardItem : MonoBehaviour
{
    public Text playerNumber;
    public Text amount;
    public Text state;
    public Image lockImg;
    public Image claimImg;
    public Image claimedImg;
    public Image icon;

    public Sprite chipSprite;
    public Sprite giftSprite;

    private SocialConfig config;
    private SocialManager mgr;

    public void Initialize(SocialConfig rewardConfig, SocialManager mgr)
    {
        this.mgr = mgr;
        config = rewardConfig;

        bool claimed = mgr.IsInviteRewardClaimed(config.id);
        // Example: with 3 players invited, a config id of 5 is not reached, so the button is off
        // and only the lock image shows. At 5 or more the row is claimable until claimed.
        bool reached = mgr.invitedPlayerNumber >= config.id;

        GetComponent<MultiImageButton>().interactable = !claimed && reached;

        playerNumber.text = config.id.ToString();

        // Cue rewards hide the chip amount and use the gift icon.
        amount.enabled = !config.haveCue ;
        amount.text = config.prizeChip.ToString();

        lockImg.enabled = !reached;
        claimImg.enabled = reached && !claimed;
        claimedImg.enabled = reached && claimed;
        icon.sprite = config.haveCue ? giftSprite : chipSprite;

        if(reached)
        {
            if (claimed)
                state.text = RuntimeGameConfigs.instance.text.GetText(1928);
            else
                state.text = RuntimeGameConfigs.instance.text.GetText(1728);
        }
        else
        {
            state.text = RuntimeGameConfigs.instance.text.GetText(1729);
        }        
    }

    public void GetReward()
    {
        mgr.ClaimInviteReward(config.id);
        // Re-runs Initialize after claiming so the button, images and text switch to the claimed
        // state.
        Initialize(config, mgr);
    }
}
