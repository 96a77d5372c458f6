using System;

/// <summary>
/// The free fortune-wheel schedule: one free spin per period, counted in server seconds from the
/// last free spin (custom data "lastFreeSpinTime"). A player who never spun has one at once.
/// </summary>
public static class WheelSpin
{
    public const int FREE_SPIN_INTERVAL = 8 * 60 * 60;

    public static bool HaveFreeSpin()
    {
        return LoginService.serverTime - FrontEndUserData.lastFreeSpinTime >= FREE_SPIN_INTERVAL;
    }

    public static TimeSpan NextFreeSpinInTime()
    {
        long left = FrontEndUserData.lastFreeSpinTime + FREE_SPIN_INTERVAL - LoginService.serverTime;
        return TimeSpan.FromSeconds(left > 0 ? left : 0);
    }

    public static DateTime NextFreeSpinTime()
    {
        return DateTime.Now + NextFreeSpinInTime();
    }

    /// <summary>
    /// Takes the free spin of this period; false when it was already taken.
    /// </summary>
    public static bool UseFreeSpin()
    {
        if (!HaveFreeSpin())
        {
            return false;
        }
        FrontEndUserData.lastFreeSpinTime = LoginService.serverTime;
        return true;
    }
}
