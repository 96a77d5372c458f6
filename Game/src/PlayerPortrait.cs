/*
 * Shows a two-layer portrait from a PortraitConfig. Another player's portrait is set through
 * Change. A local one fills itself from the player's chosen portrait on enable and on each custom
 * data update response, staying subscribed only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using PVPSdk.PVP;
using PVPSdk;

public class PlayerPortrait : MonoBehaviour
{
    public Image portraitA;
    public Image portraitB;
    public SpriteCollection portraitSprites;
    public bool isLocalPlayer = true;

    public void Change(PortraitType type)
    {
        refreshUI(RuntimeGameConfigs.instance.portrait.GetConfig(type));
    }

    void OnEnable()
    {
        if (isLocalPlayer)
        {
            initializeAsLocal();
            PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += userCustomDataChanged;
            
        }
    }

    void OnDisable()
    {
        if (isLocalPlayer)
        {
            PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler -= userCustomDataChanged;
        }
    }

    void userCustomDataChanged(int errorCode, NewCustomData data)
    {
        if (isLocalPlayer)
        {
            initializeAsLocal();
        }
    }

    void initializeAsLocal()
    {
        // In offline matches the local portrait is not refreshed, so whatever was shown last
        // stays.
        if (SingleClass<BallOneMatch>.GetInstance().isOfflineMatch) return;
        refreshUI(RuntimeGameConfigs.instance.portrait.GetConfig(FrontEndUserData.portraitManager.usingPortrait));
    }

    void refreshUI(PortraitConfig config)
    {
        // Either image may be unassigned; only assigned ones are updated.
        if (portraitA != null)
        {
            portraitA.sprite = portraitSprites.GetSpriteByName(config.image1Name);
        }
        if (portraitB != null)
        {
            portraitB.sprite = portraitSprites.GetSpriteByName(config.image2Name);
        }
    }
}
