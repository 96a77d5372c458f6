/*
 * Shows the weekly leaderboard in a recycling scroller, pages results from the server and offers
 * the rank reward. Toggles pick the board and scope and trigger a full refresh, which clears the
 * list and requests the first page. Overscrolling past the bottom requests the next page. Each
 * response is appended and sorted, then scanned for the local player to fill two pinned rows.
 * These rows fade in when the player's own row is scrolled out of view above or below. The
 * response is then checked for an unclaimed reward. A coroutine counts down to the week's end in
 * server time.
 */
using System;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using PVPSdk;
using PVPSdk.Leaderboards;
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Number of rows treated as visible at once; the scroll math and pinned-row rules assume it.
    /// </summary>
    private const int VISIBLE_BLOCK_NUMBER = 4;
    /// <summary>
    /// Rows requested per server call; currentOffset advances by this after each response.
    /// </summary>
    private const int PAGE_LENGTH = 20;
    /// <summary>
    /// Indexed by the integer value of leaderboardType to choose the server board key.
    /// </summary>
    private static string[] leaderboardTypeKeys = new string[] { "id2", "id1" };
    public Text txtPrizeTip;                //prize notification
    public Text txtCountDown;               //remaining time
    public Text leaderboardTypeText;        // the red words on the right.
    public GameObject prizeInfoWnd;         //bonus information panel
    public GameObject bonusWndGO;           //bonus wnd

    public LeaderboardRow rowPrefab;
    public Toggle worldToggle;
    public LeaderboardRow upperSelfRow;
    public LeaderboardRow lowerSelfRow;
    public ScrollRect scrollRect;
    public GameObject loading;
    public EnhancedScroller scroller;
    public GameObject infoWndGO;
    public RankPage rankPage;
    public Toggle toggleChips;//there are two leaderBoard Toggle
    public Toggle togglePrizeInfo;
    public Text txtChipsToggle;         //current chips rank_text
    public Text txtWinsToggle;
    public Text txtRuleContent;
    private int localPlayerIndex;
    private int rankListLength;
    private float normalizedBlockSize;
    private bool upperSelfRowActivation;
    private bool lowerSelfRowActivation;
    private bool haveLocalPlayerInfo;
    private List<LeaderboardMemberinfo> dataList;
    private LeaderboardMemberinfo localPlayer;
    /// <summary>
    /// Rank of the local player from the latest list, 0 when not found; CheckRank does nothing
    /// while it is 0.
    /// </summary>
    private int _localPlayerOrder;
    /// <summary>
    /// True while a request is outstanding, so overscrolling does not send a second page request.
    /// </summary>
    private bool fetchingNewPage;
    /// <summary>
    /// Server offset of the next page; a full refresh resets it to 0.
    /// </summary>
    private int currentOffset;
    private SpatialDimension spatial= SpatialDimension.World;
    private TimeDimension _timeDimension = TimeDimension.ThisWeek;
    public LeaderboardType leaderboardType;            //switch chips and wons rank
    /// <summary>
    /// End of the current week, computed in OnEnable and read by the countdown.
    /// </summary>
    private DateTime _endDateTime;

    /// <summary>
    /// close panel button
    /// </summary>
    public void ClosePanel()
    {
        StartCoroutine(panelClose());
    }

    public void FriendToggleChanged(bool isOn)
    {
        if (isOn)
        {
            // Without a Facebook login the friends board is not loaded; a login prompt appears and
            // the world toggle is switched back.
            if(!FB.IsLoggedIn)
            {
                AdvertisePanel.Display(AdvertisePanel.Type.FACE_BOOK_LOGIN);
                StartCoroutine(backToWorldToggle());    
            }
            else
            {
                spatial = SpatialDimension.Friends;
                refreshLeaderboard();
                leaderboardTypeText.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.vocabulary_174);
            }
            
        }

    }

    private IEnumerator backToWorldToggle()
    {
        // Waiting one frame lets the current toggle change finish before the world toggle is
        // turned on again.
        yield return 0;
        worldToggle.isOn = true;
    }

    public void WorldToggleChanged(bool isOn)
    {
        if (isOn)
        {
            spatial = SpatialDimension.World;
            refreshLeaderboard();
            leaderboardTypeText.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.vocabulary_175);
        }

    }

    public void ChipToggleChanged(bool isOn)
    {
        if (isOn)
        {
            leaderboardType = LeaderboardType.CHIP;
            refreshLeaderboard();
        }
    }

    public void WonToggleChanged(bool isOn)
    {
        if (isOn)
        {
            leaderboardType = LeaderboardType.WON;
            refreshLeaderboard();
        }
    }

    public void ScrollChanged(Vector2 normalizedPosition)
    {
        // A negative y means the content is pulled past its bottom, which requests the next page.
        if(!fetchingNewPage && normalizedPosition.y < 0f)
        {
            fetchNewPage();
        }

        if(haveLocalPlayerInfo)
        {

            // Worked example: with 12 rows the block size is 1/8 = 0.125; at y = 0.75, topRatio is
            // 0.25 and topIndex is 2, so rows 2 to 5 count as visible and bottomIndex is 6.
            float topRatio = 1f - normalizedPosition.y;
            int topIndex = Mathf.CeilToInt(topRatio / normalizedBlockSize);
            int bottomIndex = topIndex + VISIBLE_BLOCK_NUMBER;

            // The upper pinned row shows when the player's row is above the top index, and the
            // lower one when it is at or past the bottom index.
            changeUpperSelfRowActivation(localPlayerIndex < topIndex);
            changeLowerSelfRowActivation(localPlayerIndex >= bottomIndex);
        }
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return dataList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height.
        return 181f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int blockIndex)
    {
        // The scroller hands back a recycled view when it has one, so Initialize rewrites every
        // field each time.
        var cellView = scroller.GetCellView(rowPrefab) as LeaderboardRow;
        cellView.Initialize(dataList[dataIndex], leaderboardType);
        return cellView;
    }

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    private void OnEnable()
    {
        scroller.Delegate = this;
        // Paging state and the list are reset on every enable; the board defaults to WON in world
        // scope.
        fetchingNewPage = false;
        currentOffset = 0;
        dataList = new List<LeaderboardMemberinfo>();
        txtPrizeTip.text = string.Format(RuntimeGameConfigs.instance.text.GetText(TextIndex.ranking_400), RuntimeGameConfigs.instance.rank.maxRank);
        // Paired with the removal in OnDisable, so the callback runs only while the panel is
        // enabled.
        PVPGlobal.handlerRegister.leaderboardGetListResponseHandler += getLeaderboardListCallback;
        leaderboardType = LeaderboardType.WON;
        spatial = SpatialDimension.World;
        leaderboardTypeText.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.vocabulary_175);
        StartCoroutine(refreshLeaderboardDelay());
        GetComponent<Animator>().SetBool("FadeFlag", true);//play enable animation
        DateTime d = new DateTime(LoginService.serverTicks);
        // Steps forward one day at a time until Sunday; on a Sunday it stays on that day, and a
        // Wednesday moves four days on.
        for (; d.DayOfWeek != DayOfWeek.Sunday; d = d.AddDays(1)) ;
        // The deadline is the last second of that Sunday.
        _endDateTime = new DateTime(d.Year, d.Month, d.Day, 23, 59, 59);
        txtRuleContent.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.ranking_420);
        StartCoroutine(EndTimeCountDown());
    }

    private void OnDisable()
    {
        PVPGlobal.handlerRegister.leaderboardGetListResponseHandler -= getLeaderboardListCallback;
    }


    //full refresh, it will clear all and request the top
    private void refreshLeaderboard()
    {
        // Clears the list and hides the pinned rows before sending, so rows from the old board
        // never mix with the new one.
        clearRankingList();
        loading.SetActive(true);
        // Set here so scroll events during the request do not also fetch a page.
        fetchingNewPage = true;
        currentOffset = 0;
        _localPlayerOrder = 0;
        Leaderboard.OpLeaderboardGetList(leaderboardTypeKeys[(int)leaderboardType], spatial, _timeDimension, 0, PAGE_LENGTH);
    }

    private IEnumerator refreshLeaderboardDelay()
    {
        yield return 0;
        refreshLeaderboard();
    }

    private void getLeaderboardListCallback(int errorCode, LeaderboardData data)
    {
        if(errorCode != 0)
        {
            Debug.LogWarning("Server return not success, error code: " + errorCode);
            // An error starts the whole list over from offset 0 and sends the request again.
            refreshLeaderboard();
            return;
        }

        dataList.AddRange(data.list);
        // Pages are merged and sorted by order with nulls first, so list indices follow rank
        // order.
        dataList.Sort(OrderAscending);

        localPlayerIndex = -1;
        int duplicateEntryIndex = -1;
        // The first entry with the local player's id fills both pinned rows; a later one is
        // remembered as a duplicate.
        for (int i = 0; i < dataList.Count; ++i)
        {
            if (dataList[i].playerId == PVPGlobal.localAppPlayer.playerId)
            {
                if (localPlayerIndex != -1)
                {
                    duplicateEntryIndex = i;
                }
                else
                {
                    localPlayerIndex = i;
                    lowerSelfRow.Initialize(dataList[i], leaderboardType);
                    upperSelfRow.Initialize(dataList[i], leaderboardType);
                    _localPlayerOrder = (int)dataList[i].order;
                }
            }
        }


        haveLocalPlayerInfo = localPlayerIndex != -1;

        // The duplicate always lies after localPlayerIndex, so removing it leaves that index
        // valid.
        if (duplicateEntryIndex != -1)
        {
            dataList.RemoveAt(duplicateEntryIndex);
        }

        rankListLength = dataList.Count;
        // Fraction of the scroll range per row once the visible rows are left out; 24 rows give
        // 1/20.
        normalizedBlockSize = 1f / (rankListLength - VISIBLE_BLOCK_NUMBER);

        // A fresh list starts at the top; a later page keeps the view near the first visible row
        // by turning StartDataIndex + 1 into a normalized position over the scrollable rows.
        if (currentOffset == 0)
        {
            scroller.ReloadData(0f);
        }
        else
        {
            //necessary to reload data first, otherwise the scrollRect will crash
            scroller.ReloadData((float)(scroller.StartDataIndex+1) / (dataList.Count-VISIBLE_BLOCK_NUMBER));
        }



        if (haveLocalPlayerInfo)
        {
            upperSelfRowActivation = false;
            // The upper row starts hidden, and the lower one shows when the player is at index 4
            // or beyond; later scroll events adjust both.
            lowerSelfRowActivation = localPlayerIndex >= VISIBLE_BLOCK_NUMBER;
            upperSelfRow.GetComponent<CanvasGroup>().alpha = upperSelfRowActivation ? 1f : 0f;
            lowerSelfRow.GetComponent<CanvasGroup>().alpha = lowerSelfRowActivation ? 1f : 0f;
        }
        else
        {
            upperSelfRow.GetComponent<CanvasGroup>().alpha = 0f;
            lowerSelfRow.GetComponent<CanvasGroup>().alpha = 0f;
        }

        loading.SetActive(false);
        fetchingNewPage = false;
        // Advanced only after a successful response, so the next fetchNewPage asks for the
        // following 20 rows.
        currentOffset += PAGE_LENGTH;

        // Runs on every response, including later pages, using the order found for the local
        // player.
        CheckRank();
        //save time
        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();
        setter.lastRefreshRank = LoginService.serverTime;
        setter.EndSet();
    }


    private IEnumerator panelClose()
    {
        //close sound
        GameSound.Play(GameSoundType.Tap, GameSoundType.Change);
        GetComponent<Animator>().SetBool("FadeFlag", false);
        yield return new WaitForSeconds(0.5f);
        SingleClass<UIMgr>.GetInstance().PopPanel();
    }

    private IEnumerator delayDisplayOneFrame()
    {
        GetComponent<CanvasGroup>().alpha = 0f;
        yield return 0;
        GetComponent<CanvasGroup>().alpha = 1f;
    }

    private void changeLowerSelfRowActivation(bool isActive)
    {
        // Returning early keeps frequent scroll events from restarting the tween when nothing
        // changed.
        if (lowerSelfRowActivation == isActive)
        {
            // do nothing ~_~
            return;
        }

        else
        {
            lowerSelfRowActivation = isActive;
            CanvasGroup cg = lowerSelfRow.GetComponent<CanvasGroup>();
            // Tweens the group's alpha from its current value to 1 or 0 over 0.3 seconds.
            DOTween.To(()=>
               { return cg.alpha; },
               (float x) => 
               {
                   cg.alpha = x;
               },
               isActive ? 1f : 0f,
               0.3f);
        }
    }

    private void changeUpperSelfRowActivation(bool isActive)
    {
        // As with the lower row, an unchanged state starts no new tween.
        if (upperSelfRowActivation == isActive)
        {
            // do nothing ~_~
            return;
        }

        else
        {
            upperSelfRowActivation = isActive;
            CanvasGroup cg = upperSelfRow.GetComponent<CanvasGroup>();
            DOTween.To(()=>
                {
                    return cg.alpha;
                },
                (float x)=>
                {
                    cg.alpha = x;
                },
                isActive ? 1f : 0f,
                0.3f);
        }
    }

    private void clearRankingList()
    {
        upperSelfRowActivation = false;
        upperSelfRow.GetComponent<CanvasGroup>().alpha = 0f;

        lowerSelfRowActivation = false;
        lowerSelfRow.GetComponent<CanvasGroup>().alpha = 0f;

        dataList.Clear();
        // Reloading with the empty list makes the scroller drop its cells before new data arrives.
        scroller.ReloadData(0f);
        haveLocalPlayerInfo = false;
    }

    private void fetchNewPage()
    {
        // The response callback clears this again after the page is added.
        fetchingNewPage = true;
        Leaderboard.OpLeaderboardGetList(leaderboardTypeKeys[(int)leaderboardType], spatial, _timeDimension, currentOffset, PAGE_LENGTH);
    }

    /// <summary>
    /// Null entries sort before all others, and the rest sort by ascending order.
    /// </summary>
    private static int OrderAscending(LeaderboardMemberinfo left, LeaderboardMemberinfo right)
    {
        if (left == null && right == null) { return 0; }
        if (left == null) { return -1; }
        if (right == null) { return 1; }
        return left.order.CompareTo(right.order);
    }

    public void ShowInfoWnd()
    {
        infoWndGO.SetActive(true);
    }
    public void HideInfoWnd()
    {
        infoWndGO.SetActive(false);
    }

    /// <summary>
    /// countdown
    /// </summary>
    private IEnumerator EndTimeCountDown()
    {
        for (;;)
        {
            // Both times come from server ticks, so the device clock does not affect the
            // countdown.
            TimeSpan span = _endDateTime - new DateTime(LoginService.serverTicks);
            txtCountDown.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.ranking_411);
            // Larger units are dropped once they reach zero, so 0 days, 3 hours, 5 minutes and 9
            // seconds shows "3h 5m 9s".
            if(span.Days>0)
                txtCountDown.text += string.Format("{0}d {1}h {2}m {3}s", span.Days, span.Hours, span.Minutes, span.Seconds);
            else if (span.Hours > 0)
                txtCountDown.text += string.Format("{0}h {1}m {2}s", span.Hours, span.Minutes, span.Seconds);
            else
                txtCountDown.text += string.Format("{0}m {1}s", span.Minutes, span.Seconds);
            // Loops until the coroutine stops; Unity stops it when the GameObject is deactivated,
            // and OnEnable starts it again.
            yield return new WaitForSeconds(1f);
        }
    }
    //sunday every week refresh time
    private void CheckRank()
    {
        // Last claim time for the current board, on the serverTime scale; 0 or less means never
        // claimed.
        int lastRefreshRankTicks = (leaderboardType == LeaderboardType.CHIP)?
            UserCustomDataGetter.LocalUser().lastTakeChipsRankPrize:
            UserCustomDataGetter.LocalUser().lastTakeWinsRankPrize;

        if (_localPlayerOrder == 0)
        {
            return;
        }
        int rank = _localPlayerOrder;
        if (lastRefreshRankTicks > 0)
        {
            // Converts the elapsed seconds to ticks at 10,000,000 per second and counts back from
            // now, so a claim 3600 seconds ago gives serverTicks minus 36,000,000,000.
            DateTime lastRefreshTime = new DateTime(LoginService.serverTicks - (LoginService.serverTime - lastRefreshRankTicks) * 10000000L);
            DateTime serverTime = new DateTime(LoginService.serverTicks);
            // A claim made in the current week blocks another reward.
            if (Util.IsInSameWeek(lastRefreshTime, serverTime))
            {
                return;
            }

            // A reward is offered only when the configuration has a prize for this rank and board.
            RankPrize rankPrize = RuntimeGameConfigs.instance.rank.GetPrize(rank, leaderboardType);
            if (rankPrize!=null)
            {
                bonusWndGO.SetActive(true);
                bonusWndGO.GetComponent<RankPrizePanel>().Init(rank, rankPrize, leaderboardType);
            }
        }
        else
        {
            // With no earlier claim, the reward depends only on whether the rank has a prize.
            RankPrize rankPrize = RuntimeGameConfigs.instance.rank.GetPrize(rank, leaderboardType);
            if (rankPrize != null)
            {
                bonusWndGO.SetActive(true);
                bonusWndGO.GetComponent<RankPrizePanel>().Init(rank, rankPrize, leaderboardType);
            }
        }
    }
    public void OnSwitchInfoToggle(bool bOn)
    {
        // The text follows toggleChips' state, not the bOn argument.
        if(toggleChips.isOn)
        {
            txtRuleContent.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.ranking_410);
        }
        else
        {
            txtRuleContent.text = RuntimeGameConfigs.instance.text.GetText(TextIndex.ranking_420);
        }
    }
    public void OnSwitchPrizeInfoToggle(bool bOn)
    {
        // Likewise, the prize list follows togglePrizeInfo's state.
        if(togglePrizeInfo.isOn)
        {
            rankPage.Refresh(LeaderboardType.CHIP);
        }
        else
        {
            rankPage.Refresh(LeaderboardType.WON);
        }
    }
    //bonus information button
    public void OpenPrizeInfoWnd()
    {
        prizeInfoWnd.SetActive(true);
    }
    public void ClosePrizeInfoWnd()
    {
        prizeInfoWnd.SetActive(false);
    }

}
