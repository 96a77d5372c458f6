/*
 * Shows a pop-up for an earned achievement. InitPanel must run first: it finds the icon image, the
 * description text, the animator and the sprite holder under the panel. ShowTip then looks up the
 * achievement config by id, sets the icon sprite and the display name, and starts a three-second
 * timer that fires the animator's Hide trigger.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AchievementTip : BasePanel
{
    private Image _imgIcon;

    private Text _txtDesc;

    private Animator _animator;

    private AchievementTipCom _tipCom;

    public Animator animator
    {
        get
        {
            return this._animator;
        }
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);
        this._tipCom = panel.GetComponent<AchievementTipCom>();
        this._imgIcon = panel.FindChild("Achievement/Image").GetComponent<Image>();
        this._txtDesc = panel.FindChild("Text").GetComponent<Text>();
        this._animator = panel.GetComponent<Animator>();
    }

    public override void Show(object param)
    {
    }

    public void ShowTip(int id)
    {
        // The Hide coroutine runs on the icon's Image component, so it only keeps running while
        // that object stays active.
        this._imgIcon.StartCoroutine(this.Hide());
        AchievementConfig config = RuntimeGameConfigs.instance.achievement.GetConfigByID(id);
        this._imgIcon.sprite = this._tipCom.achievementIcons.GetSpriteByName(config.imageName);
        this._txtDesc.text = config.displayName;
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(3f);
        this._animator.SetTrigger("Hide");
    }
}
