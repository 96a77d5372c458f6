/*
 * Shows a player's current cue image and name on the personal data panel. Outside battle, a click
 * switches that panel to the shop, with a callback that opens the cue page with -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCue : BasePersonalDataPanel {
    public Text cueName;
    public Image cueImg;
    public SpriteCollection cueSprites;

    public override void Initialize(IAppPlayerInfo data)
    {
        var dataGetter = new UserCustomDataGetter(data);
        CueConfig cueConfig = dataGetter.cueManager.currentCueConfig;
        cueImg.sprite = cueSprites.GetSpriteByName(cueConfig.spriteName);
        cueName.text = cueConfig.displayName;
    }

    public override void InitializeAsLocal()
    {
        Initialize(new AppPlayerInfoAdapter(PVPSdk.PVPGlobal.localAppPlayer));
    }

    /// <summary>
    /// 点击跳转到商店的球杆页面
    /// </summary>
    public void JumpShopCuePage() {
        PersonalDataPanel personalDataPanel = GetComponentInParent<PersonalDataPanel>();
        // Nothing happens while the parent panel is marked as in battle.
        if (personalDataPanel.inBattle) return;
        personalDataPanel.SwitchPanel(UIMgr.PanelType.ShopPanel, openCuePage);
    }

    private void openCuePage(Transform panel) {
        panel.GetComponent<ShopPanel>().GoToCuePage(-1);
    }
}
