/*
 * Instantiates the tutorial panel under this object, stretched to fill it, shows it only in
 * tutorial matches and then swaps the prefab reference for the instance. In tutorial matches it
 * hides the welcome view and preloads the celebrate panel.
 */
using UnityEngine;
using PVPSdk;

public class PvpTutorial : MonoBehaviour
{
    public ToturialPanel toturialPanel;
    public void InitTutorialPanel()
    {
        var inst = GameObject.Instantiate(toturialPanel.gameObject);
        inst.transform.SetParent(transform);
        inst.transform.localScale = Vector3.one;
        inst.transform.localPosition = Vector3.zero;
        RectTransform tf = inst.gameObject.GetComponent<RectTransform>();
        tf.offsetMin = Vector2.zero;
        tf.offsetMax = Vector2.zero;

        inst.SetActive(SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial);

        // From here on the field points to the instance, so a second call would clone the
        // instance.
        toturialPanel = inst.GetComponent<ToturialPanel>();
        toturialPanel.toturialAnim.gameObject.SetActive(false);

        if (SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial)
        {
			UserCustomDataGetter userCustomDataGetter = new UserCustomDataGetter(PVPGlobal.localAppPlayer);
            toturialPanel.welcome.SetActive(false);
            SingleClass<UIMgr>.GetInstance().PreLoadPanel(UIMgr.PanelType.CelebratePanel);
        }
    }
}
