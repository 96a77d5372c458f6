/*
 * Tracks which chat emotions and phrases a player has unlocked, using two ByteStorage bit sets
 * indexed by config id. An item counts as unlocked when its config is marked default or its bit is
 * set, so default items need no stored bit. Each unlock method sets bits and then pushes the whole
 * object into the player's custom data through UserCustomDataSetter. Serialize always writes
 * protobuf, while Deserialize also accepts BinaryFormatter bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using PVPSdk;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class ChatDataManager
{
    [ProtoMember (1)]
    private ByteStorage emotionData;
    [ProtoMember (2)]
    private ByteStorage phraseData;

    public ChatDataManager ()
    {
        emotionData = new ByteStorage ();
        phraseData = new ByteStorage ();
    }

    public byte[] Serialize ()
    {
        using (MemoryStream memoryStream = new MemoryStream ())
        {
            Serializer.Serialize (memoryStream, this);
            return memoryStream.ToArray ();
        }
    }

    public static ChatDataManager Deserialize (byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream (data))
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter ();
                // Tries the BinaryFormatter layout first and gives the binder the three types that
                // make up this object graph.
                formatter.Binder = new StoredDataBinder (typeof (ChatDataManager), typeof (ByteStorage), typeof (List<byte>));
                return (ChatDataManager)formatter.Deserialize (memoryStream);
            }
            catch (Exception)
            {
                // The failed attempt may have consumed bytes, so the stream is rewound before the
                // same data is parsed as protobuf.
                memoryStream.Seek (0, SeekOrigin.Begin);
                return Serializer.Deserialize<ChatDataManager> (memoryStream);
            }
        }
    }

    public bool IsEmotionUnlocked (int emotionID)
    {
        EmotionConfig config = RuntimeGameConfigs.instance.emotion.GetConfig (emotionID);
        return config.isDefault || emotionData.GetFlag (emotionID);
    }

    public bool IsEmotionGroupUnlocked (string groupName)
    {
        List<EmotionConfig> configs = RuntimeGameConfigs.instance.emotion.GetConfigGroup (groupName);
        // Only the group's first config decides for the whole group, and an empty group throws
        // from the list indexer.
        return IsEmotionUnlocked (configs [0].id);
    }

    public bool IsPhraseUnlocked (int phraseID)
    {
        PraiseConfig config = RuntimeGameConfigs.instance.praise.GetConfig (phraseID);
        return config.isDefault || phraseData.GetFlag (phraseID);
    }

    public bool IsPhraseGroupUnlocked (string groupName)
    {
        List<PraiseConfig> configs = RuntimeGameConfigs.instance.praise.GetConfigGroup(groupName);
        return IsPhraseUnlocked (configs[0].id);
    }

    public void UnlockEmotion (int emotionID)
    {
        emotionData.SetFlag (emotionID, true);
        uploadChange ();
    }

    public void UnlockEmotionGroup (string groupName)
    {
        List<EmotionConfig> configs = RuntimeGameConfigs.instance.emotion.GetConfigGroup (groupName);
        // Sets every member's bit and then uploads once, not once per item.
        foreach (EmotionConfig config in configs)
            emotionData.SetFlag (config.id, true);
        uploadChange ();
    }

    public void UnlockPhrase (int phraseID)
    {
        phraseData.SetFlag (phraseID, true);
        uploadChange ();
    }

    public void UnlockPhraseGroup (string groupName)
    {
        List<PraiseConfig> configs = RuntimeGameConfigs.instance.praise.GetConfigGroup (groupName);
        foreach (PraiseConfig config in configs)
            phraseData.SetFlag (config.id, true);
        uploadChange ();
    }

    public List<PraiseConfig> GetAllUnlockedPhrases ()
    {
        List<PraiseConfig> configs = new List<PraiseConfig> (RuntimeGameConfigs.instance.praise.configs);
        // Filters a copy of the config list with the same default-or-bit test that
        // IsPhraseUnlocked uses.
        return configs.FindAll (x => {return x.isDefault || this.phraseData.GetFlag(x.id);});
    }

    public List<EmotionConfig> GetAllUnlockedEmotions ()
    {
        List<EmotionConfig> configs = new List<EmotionConfig> (RuntimeGameConfigs.instance.emotion.configs);
        return configs.FindAll (x => {return x.isDefault || this.emotionData.GetFlag(x.id);});
    }

    private void uploadChange ()
    {
        UserCustomDataSetter dataSetter = new UserCustomDataSetter (PVPGlobal.localAppPlayer);
        // The chat data is assigned between BeginSet and EndSet, and the setter receives this
        // whole object, not just the changed bit.
        dataSetter.BeginSet ();
        dataSetter.chatData = this;
        dataSetter.EndSet ();
    }
}
