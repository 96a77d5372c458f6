/*
 * Decides when advertising panels appear. DailyLogin shows one panel the first time it is called,
 * then returns false while alreadyLogin stays set. For players flagged as charged it picks the
 * charge panel or the chip-promotion panel with even odds; for others it shows the first-charge
 * panel. LogBattleFee records the last entry fee, which ChipForNextBattleEnter compares with the
 * chip balance.
 */
using ZENDADOR.PVPSdk.Analytics;
using System;
using UnityEngine;
using PVPSdk;

public class Advertising
{
    static bool alreadyLogin;

    public static bool DailyLogin()
    {
        if (Advertising.alreadyLogin)
        {
            return false;
        }
        Advertising.alreadyLogin = true;
        if (FrontEndUserData.chargedPlayer)
        {
            AdvertisePanel.Display(UnityEngine.Random.Range(0, 2) == 0 ? AdvertisePanel.Type.CHARGE : AdvertisePanel.Type.CHIP_PROMOTE, false);
        }
        else
        {
            AdvertisePanel.Display(AdvertisePanel.Type.FIRST_CHARGE, true);
        }
        return true;
    }
    
    /// <summary>
    /// A value of -1 means no fee has been logged yet. With any fee of 0 or less, the discount
    /// panel never shows.
    /// </summary>
    private static int lastBattleChipFee = -1;
    public static bool ChipForNextBattleEnter()
    {
        if (lastBattleChipFee > 0 && GameCurrency.GetInstance().chip < lastBattleChipFee)
        {
            AdvertisePanel.Display(AdvertisePanel.Type.CHIP_DISCOUNT, false);
            return true;
        }
        return false;
    }
    public static void LogBattleFee(int fee)
    {
        lastBattleChipFee = fee;
    }
}
