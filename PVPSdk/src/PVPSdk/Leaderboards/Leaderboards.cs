/*
 * Public enums that choose how a submitted leaderboard score is applied, and which time window and
 * player group a board covers.
 */
using UnityEngine;
using PVPSdk.PVP.Handler;
using PVPSdk.PVP;
using PVPSdk.Http;


namespace PVPSdk.Leaderboards
{
    public enum UpdateType
    {
        // 总分， 请求参数total_score
        TotalScore = 1,
        // 递增，请求参数add_score
        AddScore = 2
    }

    /// <summary>
    /// The numbers do not follow time order: AllTime is 2, between LastWeek at 1 and ThisWeek at 3.
    /// </summary>
    public enum TimeDimension
    {
        // 上周
        LastWeek = 1,
        // 本周
        ThisWeek = 3,
        // 所有时间
        AllTime = 2,
    }

    public enum SpatialDimension
    {
        // 国家
        Country = 1, 
        // 好友
        Friends = 2,
        // 世界
        World = 3,
    }
}
