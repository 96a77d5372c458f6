/*
 * Update prompt panel. Its update button opens the store page, Cancel pops the panel, and each
 * action and every enable sends a GameUpdate analytics event.
 */
using UnityEngine;

public class UpdatePanel : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        // Routes the back button to Cancel, so both ways of closing log the same event and pop the
        // panel.
        GetComponent<BackButtonHandler>().SetHandler(Cancel);
    }

    public void JumpToShop()
    {
        // Opens the fixed store page without popping this panel.
        Application.OpenURL("https://play.google.com/store/apps/details?id=online.fenvanix.pool.ball.free");
        GameAnalytics.instance.CustomEvent("GameUpdate", new System.Collections.Generic.Dictionary<string, object> { {"Type", "Update"} });
    }

    public void Cancel()
    {
        GameAnalytics.instance.CustomEvent("GameUpdate", new System.Collections.Generic.Dictionary<string, object> { { "Type", "Cancel" } });
        SingleClass<UIMgr>.GetInstance().PopPanel();
    }

    void OnEnable()
    {
        GameAnalytics.instance.CustomEvent("GameUpdate", new System.Collections.Generic.Dictionary<string, object> { { "Type", "Open" } });
    }
}
