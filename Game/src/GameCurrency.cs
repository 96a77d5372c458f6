/*
 * Keeps the local player's chip and gold balances in memory, seeded from the player's custom data
 * when constructed, and applies every spend or grant to them. Each change is written locally
 * first, then pushed to the backend through a UserCustomDataSetter between BeginSet and EndSet,
 * and then announced through updateNotify. Setting either balance also requests a leaderboard
 * submission. An instance stays subscribed to the backend's update response until Dispose is
 * called.
 */
using UnityEngine;
using PVPSdk;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using PVPSdk.PVP;

/// <summary>
/// All changes to currency pass through this class
/// Be sure currency have enough virtual currency first.
/// </summary>
public class GameCurrency {
    private ObscuredInt _chip;
    private ObscuredInt _gold;

    public event Action updateNotify;

    public GameCurrency() {
        UserCustomDataGetter getter = UserCustomDataGetter.LocalUser();
        this._chip = getter.chip;
        this._gold = getter.gold;

        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += currencyUpdateFinishedCallback;
    }

    public int chip {
        get {
            return _chip;
        }
        private set {
            _chip = value;
            // Every assignment, including those from UseCurrency and AddCurrency, calls
            // SubmitChipCount, so a call that changes both chip and gold submits twice.
            LeaderboardSubmitter.SubmitChipCount();
        }
    }

    public int gold {
        get {
            return _gold;
        }
        private set {
            _gold = value;
            LeaderboardSubmitter.SubmitChipCount();
        }
    }

    public static GameCurrency GetInstance() {
        return FrontEndUserData.gameCurrency;
    }

    public bool HaveEnoughCurrency(GameMoney money) {
        return HaveEnoughCurrency(money.chip, money.gold);
    }

    /// <summary>
    /// True only when both balances cover the request; with chip 100 and gold 10, a request for
    /// (50, 20) fails on gold.
    /// </summary>
    public bool HaveEnoughCurrency(int chip, int gold) {
        return this.chip >= chip && this.gold >= gold;
    }

    public void UseCurrency(GameMoney money) {
        UseCurrency(money.chip, money.gold);
    }

    public void UseCurrency(int chip, int gold) {
        // The check runs before any change, so a failing call leaves both balances and the backend
        // untouched.
        if (!HaveEnoughCurrency(chip, gold)) {
            throw new ArgumentException("Currency not enough, Check precondition HaveEnoughCurrency first.");
        }

        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();

        // A zero amount is skipped entirely, so that currency is neither sent in the setter nor
        // counted toward Consume quests; with chip 100, UseCurrency(30, 0) sends chip 70 only.
        if (chip != 0) {
            this.chip -= chip;
            setter.chip = this.chip;

            FrontEndUserData.questManager.Increment(QuestType.Consume, chip, 1);
        }
        if (gold != 0) {
            this.gold -= gold;
            setter.gold = this.gold;

            FrontEndUserData.questManager.Increment(QuestType.Consume, gold, 2);
        }

        if (setter.EndSet()) {
            Debug.Log(string.Format("Currency Update. Chip {0} Gold {1}. Time {2}", this.chip, this.gold, DateTime.Now.ToString()));
        }

        // Listeners are notified whether or not EndSet reported success; only the log depends on
        // that result.
        if (updateNotify != null) {
            updateNotify();
        }
    }

    public void AddCurrency(GameMoney money) {
        AddCurrency(money.chip, money.gold);
    }

    public void AddCurrency(int chip, int gold) {
        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();
        
        if (chip != 0) {
            this.chip += chip;
            setter.chip = this.chip;
        }
        if (gold != 0) {
            this.gold += gold;
            setter.gold = this.gold;
        }
        
        if (setter.EndSet()) {
            Debug.Log(string.Format("Currency Update. Chip {0} Gold {1}. Time {2}", this.chip, this.gold, DateTime.Now.ToString()));
        }

        if (updateNotify != null) {
            updateNotify();
        }
    }
    
    /// <summary>
    /// Stops listening to the backend; ReinitializeData calls it before replacing this instance.
    /// </summary>
    public void Dispose() {
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler -= currencyUpdateFinishedCallback;
    }

    private void currencyUpdateFinishedCallback(int errorCode, NewCustomData data) {
        // A nonzero error from the backend surfaces as an exception in this handler, by which time
        // the local balances already hold the new values.
        if (errorCode != 0) {
            throw new InvalidOperationException("User custom data synchronize errpr, code: " + errorCode);
        }
    }
}
