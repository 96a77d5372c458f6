/*
 * Keeps a player's app profile and its custom key-to-bytes data, filled from either of two
 * protobuf forms, and sends the local player's updates. Each request carries the new values, the
 * keys to delete and the check lists. The server's reply, routed by message name in PVPGlobal,
 * changes PVPGlobal.localAppPlayer only when its error code is 0, and is then handed to the game's
 * handler. ToDictionary, AddPairs and Apply convert between protobuf Pair lists and dictionaries.
 */
using System;
using System.Collections.Generic;
using PVPSdk.PVP;
using PVPProtobuf;

namespace PVPSdk
{
    /// <summary>
    /// A player of this app as the server keeps it: numbers and the custom data (key to bytes).
    /// </summary>
    public class AppPlayerInfo
    {
        /// <summary>
        /// internal set means only the SDK fills these.
        /// </summary>
        public ulong playerId { get; internal set; }
        public string name { get; internal set; }
        public string avatar { get; internal set; }
        public int level { get; internal set; }
        public int score { get; internal set; }
        public string countryCode { get; internal set; }
        public LoginType loginType { get; internal set; }
        public Dictionary<string, byte[]> customData { get; internal set; }

        public AppPlayerInfo()
        {
            // Starts empty, so customData is never null even before any Fill.
            customData = new Dictionary<string, byte[]>();
        }

        internal void Fill(PVPProtobuf.AppPlayerInfo p)
        {
            playerId = p.player_id;
            name = p.name;
            avatar = p.avatar;
            level = p.level;
            score = p.score;
            countryCode = p.country_code;
            loginType = (LoginType)p.app_login_type;
            // Replaces the dictionary with a new one; a null list gives an empty one.
            customData = ToDictionary(p.custom_data);
        }

        internal void Fill(PVPProtobuf_Token.AppPlayerInfo p)
        {
            playerId = p.player_id;
            name = p.name;
            avatar = p.avatar;
            level = p.level;
            score = p.score;
            countryCode = p.country_code;
            loginType = (LoginType)p.app_login_type;
            // Unlike the other Fill, this merges into the existing dictionary: keys absent from
            // the token's data keep their old values.
            foreach (var pair in p.custom_data)
                customData[pair.key] = pair.value;
        }

        internal static Dictionary<string, byte[]> ToDictionary(List<Pair> pairs)
        {
            Dictionary<string, byte[]> d = new Dictionary<string, byte[]>();
            if (pairs != null)
            {
                foreach (var pair in pairs)
                    d[pair.key] = pair.value;
            }
            return d;
        }

        internal static void AddPairs(List<Pair> pairs, Dictionary<string, byte[]> d)
        {
            // A null dictionary adds nothing; pairs are appended to whatever the list already
            // holds.
            if (d == null)
                return;
            foreach (var kv in d)
            {
                Pair pair = new Pair();
                pair.key = kv.Key;
                pair.value = kv.Value;
                pairs.Add(pair);
            }
        }

        // Applies a reply's changes: updated keys are set, deleted keys removed.
        internal static void Apply(Dictionary<string, byte[]> target, List<Pair> updated, List<string> deleted)
        {
            // Updates are applied first, so a key that is both updated and deleted ends up
            // removed.
            foreach (var pair in updated)
                target[pair.key] = pair.value;
            foreach (var key in deleted)
                target.Remove(key);
        }
    }

    /// <summary>
    /// The logged-in player's own info, filled by the token check. Updates go to the server; the
    /// local copy follows the server's reply. A number of -1 leaves that number unchanged.
    /// </summary>
    public class LocalAppPlayer : AppPlayerInfo
    {
        public void OpUpdateAppUserInfo(int commandId, int level, int score, int winTimes, int loseTimes,
                                        Dictionary<string, byte[]> beingUpdatedData, List<string> beingDeletedData,
                                        Dictionary<string, byte[]> checkData, List<string> checkDataNotExist)
        {
            AppPlayer_UpdateInfo_Request request = new AppPlayer_UpdateInfo_Request();
            request.command_id = commandId;
            request.level = level;
            request.score = score;
            request.win_times = winTimes;
            request.lose_times = loseTimes;
            // checkData and checkDataNotExist go along as given; a null dictionary or list sends
            // nothing for that part.
            AddPairs(request.being_updated_data, beingUpdatedData);
            if (beingDeletedData != null)
                request.being_deleted_data.AddRange(beingDeletedData);
            AddPairs(request.check_data, checkData);
            if (checkDataNotExist != null)
                request.check_data_not_exist.AddRange(checkDataNotExist);
            // Nothing changes locally here; the reply, matched by this name, updates the local
            // copy through UpdateInfoResponse.
            Connection.Send(request, "AppPlayer_UpdateInfo_Response", 0);
        }

        public void OpUpdateAppUserCustomData(int commandId, Dictionary<string, byte[]> beingUpdatedData, List<string> beingDeletedData,
                                              Dictionary<string, byte[]> checkData, List<string> checkDataNotExist)
        {
            AppPlayer_UpdateCustomData_Request request = new AppPlayer_UpdateCustomData_Request();
            request.command_id = commandId;
            AddPairs(request.being_updated_data, beingUpdatedData);
            if (beingDeletedData != null)
                request.being_deleted_data.AddRange(beingDeletedData);
            AddPairs(request.check_data, checkData);
            if (checkDataNotExist != null)
                request.check_data_not_exist.AddRange(checkDataNotExist);
            Connection.Send(request, "AppPlayer_UpdateCustomData_Response", 0);
        }

        internal static void UpdateInfoResponse(ReceivedProtoEventArgs e)
        {
            AppPlayer_UpdateInfo_Response res = e.Meta<AppPlayer_UpdateInfo_Response>().protbufMeta;
            UpdateAppPlayerInfoResult result = null;
            // A missing body gives the handler a null result, together with whatever error code
            // came.
            if (res != null)
            {
                result = new UpdateAppPlayerInfoResult(res);
                LocalAppPlayer local = PVPGlobal.localAppPlayer;
                // The local copy changes only on success, and level and score are taken from the
                // reply, not from the request.
                if (e.errorCode == 0 && local != null)
                {
                    local.level = res.level;
                    local.score = res.score;
                    Apply(local.customData, res.updated_data, res.deleted_data);
                }
            }
            // The handler is called on success and failure alike.
            PVPGlobal.handlerRegister.appPlayerUpdateInfoResponseHandler?.Invoke(e.errorCode, result);
        }

        internal static void UpdateCustomDataResponse(ReceivedProtoEventArgs e)
        {
            AppPlayer_UpdateCustomData_Response res = e.Meta<AppPlayer_UpdateCustomData_Response>().protbufMeta;
            LocalAppPlayer local = PVPGlobal.localAppPlayer;
            if (res != null && e.errorCode == 0 && local != null)
                Apply(local.customData, res.updated_data, res.deleted_data);
            // The game's listeners read newData without looking at the code: it is empty on an error.
            NewCustomData data = new NewCustomData(res == null ? null : res.updated_data);
            PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler?.Invoke(e.errorCode, data);
        }
    }

    /// <summary>
    /// Custom data changed by one update of the local player.
    /// </summary>
    public class NewCustomData
    {
        public Dictionary<string, byte[]> newData { get; private set; }

        internal NewCustomData(List<Pair> updated)
        {
            // Copies the pairs into a new dictionary, so later changes to the list do not reach
            // newData.
            newData = AppPlayerInfo.ToDictionary(updated);
        }
    }

    public class UpdateAppPlayerInfoResult
    {
        public int level { get; private set; }
        public int score { get; private set; }

        internal UpdateAppPlayerInfoResult(AppPlayer_UpdateInfo_Response res)
        {
            level = res.level;
            score = res.score;
        }
    }

    public class PlayerMiniInfo
    {
    }
}
