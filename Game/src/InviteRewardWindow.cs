/*
 * Invite reward window that shows invite progress and rebuilds one InviteRewardItem per social
 * config, in config order, each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteRewardWindow : MonoBehaviour
{
    public GameObject inviteRewardItemPrefab;
    public ChildNumberArrangement rewardItemRoot;
    public Text progress;
    public Image progressBar;

    public void Initialize()
    {
        GetComponent<Animator>().SetTrigger("FadeIn");

        SocialManager mgr = FrontEndUserData.socialManager;

        progress.text = string.Format("{0}/{1}", mgr.invitedPlayerNumber, mgr.maxInviteProgressNumber);
        // The float cast avoids integer division: 3 of 10 gives 0.3 where int division gives 0.
        // fillAmount stays within 0 to 1, so 12 of 10 shows a full bar while the text reads 12/10.
        progressBar.fillAmount = (float)mgr.invitedPlayerNumber / mgr.maxInviteProgressNumber;

        rewardItemRoot.ArrangeChildren(RuntimeGameConfigs.instance.social.configs.Length,inviteRewardItemPrefab);
        int index = 0;
        foreach(var config in RuntimeGameConfigs.instance.social.configs)
        {
            var item = rewardItemRoot.transform.GetChild(index++).GetComponent<InviteRewardItem>();
            item.Initialize(config, mgr);
        }
    }

    public void Invite()
    {
        FrontEndUserData.socialManager.InvitePlayer();        
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }
}
