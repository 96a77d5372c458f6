/*
 * Sends leaderboard score submissions as socket requests, whose empty reply is routed by name in
 * PVPGlobal to the submit handler. Fetches a page of a board over HTTP and turns the response into
 * LeaderboardData for the list handler. LeaderboardData and LeaderboardMemberinfo copy the
 * protobuf rows into objects the game can only read.
 */
using System;
using System.Collections.Generic;
using PVPSdk.Leaderboards;
using PVPProtobuf_Token;

namespace PVPSdk
{
    /// <summary>
    /// Scores are submitted over the socket, lists are read over HTTP.
    /// </summary>
    public static class Leaderboard
    {
        /// <summary>
        /// TotalScore sets the score, AddScore adds to it. The reply (Leaderboard_SubmitScore_Response) has
        /// an empty body.
        /// </summary>
        public static void OpLeaderboardSubmitScore(string id, uint score, UpdateType type, int submitMark, float timeout)
        {
            PVPProtobuf.Leaderboard_SubmitScore_Request request = new PVPProtobuf.Leaderboard_SubmitScore_Request();
            request.id = id;
            request.score = score;
            // The enum is sent as its int value; submitMark is passed through unchanged.
            request.type = (int)type;
            request.submit_mark = submitMark;
            Connection.Send(request, "Leaderboard_SubmitScore_Response", timeout);
        }

        public static void OpLeaderboardGetList(string id, SpatialDimension spatialDimension, TimeDimension timeDimension, int offset, int length, float timeout = 5f)
        {
            Leaderboard_GetList_Request request = new Leaderboard_GetList_Request();
            request.meta = new Leaderboard_Meta();
            request.meta.id = id;
            request.meta.spatial_dimension = (int)spatialDimension;
            request.meta.time_dimension = (int)timeDimension;
            // offset and length are sent as given; the rows returned are chosen by the server.
            request.offset = offset;
            request.length = length;
            Connection.Post<Leaderboard_GetList_Request, Leaderboard_GetList_Response>(request, timeout, (code, res) =>
            {
                // The handler gets null data when no response body arrived, with the code passed
                // through.
                PVPGlobal.handlerRegister.leaderboardGetListResponseHandler?.Invoke(code, res == null ? null : new LeaderboardData(res));
            });
        }
    }
}

namespace PVPSdk.Leaderboards
{
    public class LeaderboardData
    {
        public List<LeaderboardMemberinfo> list { get; private set; }

        internal LeaderboardData(Leaderboard_GetList_Response res)
        {
            list = new List<LeaderboardMemberinfo>();
            // Rows keep the order in which the response lists them.
            foreach (var m in res.member_infos)
                list.Add(new LeaderboardMemberinfo(m));
        }
    }

    /// <summary>
    /// One row; order is the rank, from 1.
    /// </summary>
    public class LeaderboardMemberinfo
    {
        public ulong playerId { get; private set; }
        public string name { get; private set; }
        public string avatar { get; private set; }
        public int score { get; private set; }
        public string countryCode { get; private set; }
        public int level { get; private set; }
        public uint order { get; private set; }
        public string playerInfoAccessToken { get; private set; }

        internal LeaderboardMemberinfo(Leaderboard_Memberinfo m)
        {
            playerId = m.player_id;
            name = m.name;
            avatar = m.avatar;
            score = m.score;
            countryCode = m.country_code;
            level = m.level;
            order = m.order;
            playerInfoAccessToken = m.player_info_access_token;
        }
    }
}
