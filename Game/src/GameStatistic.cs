/*
 * Holds the local player's match and shot counters, updated in memory and written to the backend
 * only when Upload runs. It serializes with protobuf, and Deserialize accepts either a
 * BinaryFormatter payload limited to this type or a protobuf payload. The shared instance is
 * fetched from the local user's custom data on first access and then cached.
 */
using UnityEngine;
using PVPSdk;
using System;
using ProtoBuf;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Local update only, should call Upload() to update to cloud.
/// </summary>
[Serializable, ProtoContract]
public class GameStatistic {
    [ProtoMember(1)]
    public int gameCount;
    [ProtoMember(2)]
    public int gameEndCount;
    [ProtoMember(3)]
    public int winCount;
    [ProtoMember(4)]
    public int maxWinStreak;

    [ProtoMember(5)]
    public int ballPotCount;
    [ProtoMember(6)]
    public int maxCombo;
    [ProtoMember(7)]
    public int breaic;

    [ProtoMember(8)]
    private int _currentWinStreak;

    private static GameStatistic _instance = null;
    public static GameStatistic localStatistic {
        get {
            if (_instance == null) {
                _instance = UserCustomDataGetter.LocalUser().statistic;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Zero games yield 0 instead of dividing by zero; 2 wins in 8 games gives 0.25.
    /// </summary>
    public float winRate { get { return gameCount == 0 ? 0 : ((float)winCount / gameCount); } }

    /// <summary>
    /// The fraction of started games that never ended: 10 started and 7 ended gives 0.3.
    /// </summary>
    public float escapeRate { get { return gameCount == 0 ? 0 : ((float)(gameCount - gameEndCount) / gameCount); } }

    public int currentWinStreak {
        get {
            return _currentWinStreak;
        }
        set {
            _currentWinStreak = value;
            // maxWinStreak only rises here; resetting the streak to 0 leaves it unchanged.
            if (_currentWinStreak > maxWinStreak) {
                maxWinStreak = _currentWinStreak;
            }
        }
    }

    public static GameStatistic Deserialize(byte[] data) {
        using (MemoryStream m = new MemoryStream(data)) {
            try {
                BinaryFormatter b = new BinaryFormatter();
                b.Binder = new StatisticBinder();
                return (GameStatistic)b.Deserialize(m);
            } catch (Exception) {
                // Any failure of the binary attempt rewinds the stream and rereads the same bytes
                // as protobuf; an error there propagates to the caller.
                m.Seek(0, System.IO.SeekOrigin.Begin);
                return Serializer.Deserialize<GameStatistic>(m);
            }
        }
    }

    public byte[] Serialize() {
        using (MemoryStream ms = new MemoryStream()) {
            Serializer.Serialize(ms, this);
            return ms.ToArray();
        }
    }

    public void Upload() {
        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();
        setter.statistic = this;
        setter.EndSet();
    }

    private sealed class StatisticBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            // Only this exact type name is bound; anything else aborts the binary attempt and
            // sends the data to the protobuf fallback.
            if (typeName == typeof(GameStatistic).FullName) { return typeof(GameStatistic); }
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }
}
