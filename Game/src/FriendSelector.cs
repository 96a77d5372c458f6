/*
 * Multi-select window for picking friends. Initialize builds one toggle row per friend and wires
 * each toggle to toggleChanged. It also stores a callback, which SelectFinish calls with the
 * ticked friends before fading out. A running count of ticked rows is compared with
 * maxSelectNumber: at the limit, unticked rows are locked and a select-all pass stops early.
 * canHandleClick blocks repeat finish or close calls between a close and the next Initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PVPSdk;
using PVPSdk.PVP;
using System;

public class FriendSelector : MonoBehaviour
{
    public GameObject selectorItemPrefab;
    public ChildNumberArrangement selectorItemRoot;
    public Toggle selectAll;
    public GameObject[] activeObjects;
    public GameObject[] inactiveObjects;
    public Button sendButton;
    public Text title;
    public Text buttonText;
    public Text noFriendTip;

    private List<FriendSelectorItem> items;
    private Action<List<SocialFriend>> selectResultCallback;

    private bool canHandleClick;

    private int maxSelectNumber;
    private int selectedNumber;
    /// <summary>
    /// Set by toggleChanged once the count reaches the limit; SelectAllToggled checks it after each
    /// row to stop ticking more.
    /// </summary>
    private bool selectAllBreakFlag;

    /// <summary>
    /// True during Initialize so resetting toggles there is not counted by toggleChanged.
    /// </summary>
    private bool initializing;

    void Awake()
    {
        items = new List<FriendSelectorItem>();
    }

    public void Initialize(List<SocialFriend> friendList, int maxSelectNumber, Action<List<SocialFriend>> selectResultCallback = null)
    {
        initializing = true;

        bool hasFriend = friendList.Count > 0;

        foreach (var obj in activeObjects)
            obj.SetActive(hasFriend);

        foreach (var obj in inactiveObjects)
            obj.SetActive(!hasFriend);

        sendButton.interactable = hasFriend;

        if(hasFriend)
        {
            selectAll.isOn = false;
            items.Clear();
            selectorItemRoot.ArrangeChildren(friendList.Count, selectorItemPrefab,
                obj => { obj.GetComponent<Toggle>().onValueChanged.AddListener(toggleChanged); });
            for(int i = 0; i < friendList.Count; i++)
            {
                var item = selectorItemRoot.transform.GetChild(i).GetComponent<FriendSelectorItem>();
                item.Initialize(friendList[i]);
                // Reset while initializing is true, so toggleChanged ignores it; selectedNumber is
                // zeroed below instead.
                item.selected = false;
                items.Add(item);
            }
            this.selectResultCallback = selectResultCallback;
        }

        GetComponent<Animator>().SetTrigger("FadeIn");
        canHandleClick = true;

        selectedNumber = 0;
        selectAllBreakFlag = false;
        // A limit of zero or less means no cap: the limit becomes the friend count, so 6 friends
        // with 0 gives 6.
        if (maxSelectNumber > 0)
            this.maxSelectNumber = maxSelectNumber;
        else
            this.maxSelectNumber = friendList.Count;

        initializing = false;
    }

    public void SetGiftText()
    {
        title.text = RuntimeGameConfigs.instance.text.GetText(1736);
        buttonText.text = RuntimeGameConfigs.instance.text.GetText(1736);
        noFriendTip.text = RuntimeGameConfigs.instance.text.GetText(1742);
    }

    public void SetClaimGiftText()
    {
        title.text = RuntimeGameConfigs.instance.text.GetText(1744);
        buttonText.text = RuntimeGameConfigs.instance.text.GetText(1744);
        noFriendTip.text = RuntimeGameConfigs.instance.text.GetText(1745);
    }

    /// <summary>
    /// Passes the friends whose toggles are on, in list order; the list is empty when none are
    /// ticked.
    /// </summary>
    public void SelectFinish()
    {
        if (!canHandleClick)
            return;

        List<SocialFriend> selection = new List<SocialFriend>();

        foreach (var item in items)
        {
            if (item.selected)
                selection.Add(item.friend);
        }

        if (selectResultCallback != null)
            selectResultCallback(selection);

        Close();
    }

    /// <summary>
    /// Each item.selected write fires the row's toggle event when the value changes, so
    /// toggleChanged updates the count during this loop. Example with limit 3, five friends and
    /// none ticked: the third row brings the count to 3, the flag is set and the loop stops. Rows 4
    /// and 5 are left unticked and locked.
    /// </summary>
    public void SelectAllToggled(bool isOn)
    { 
        selectAllBreakFlag = false;

        foreach (var item in items)
        {
            item.selected = isOn;

            if (selectAllBreakFlag)
                break;
        }
    }

    /// <summary>
    /// Clearing canHandleClick makes later clicks do nothing until the next Initialize.
    /// </summary>
    public void Close()
    {
        if (!canHandleClick)
            return;

        GetComponent<Animator>().SetTrigger("FadeOut");
        canHandleClick = false;
    }

    void toggleChanged(bool isOn)
    {
        if (initializing)
            return;

        // Locks or unlocks rows only when the count crosses the limit. Example with limit 3: going
        // from 2 to 3 ticked locks every unticked row, and unticking one (3 to 2) unlocks them
        // again. Moves that stay on one side of the limit change nothing.
        bool hadMax = selectedNumber >= maxSelectNumber;
        selectedNumber += isOn ? 1 : -1;
        bool reachMax = selectedNumber >= maxSelectNumber;

        if (selectedNumber >= maxSelectNumber)
            selectAllBreakFlag = true;

        if(hadMax ^ reachMax)
            foreach (var item in items)
                if (!item.selected)
                    item.interactable = !reachMax;
    }
}
