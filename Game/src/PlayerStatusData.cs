/*
 * Holds the beginner-encouragement counter: it starts at 3, LoginDateChange refills it and
 * UseBeginnerEncourage uses it up. Each change passes the whole object to a UserCustomDataSetter
 * between BeginSet and EndSet. Stored bytes are read as BinaryFormatter data first, and as
 * protobuf if that fails, but they are always written as protobuf.
 */
using System;
using PVPSdk;
using System.IO;
using ProtoBuf;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
[ProtoContract()]
public class PlayerStatusData
{
	const int BEGINNER_ENCOURAGE_TIMES = 3;

	public PlayerStatusData()
	{
		// protobuf-net runs this constructor, and IsRequired makes a count of 0 be written, so a
		// stored 0 overrides this 3 on load.
		beginnerEncourageTimes = BEGINNER_ENCOURAGE_TIMES;
	}

	/// <summary>
	///檢查是否有新手鼓勵
	/// </summary>
	public bool haveBeginnerEncourage
	{
		get
		{
			return (beginnerEncourageTimes > 0);
		}
	}

	/// <summary>
	/// 新手鼓勵次數
	/// </summary>
	[ProtoMember(1, IsRequired = true)]
	public int beginnerEncourageTimes{get; private set;}

	public static PlayerStatusData Deserialize(byte[] data)
	{
		using (MemoryStream ms = new MemoryStream(data))
		{
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new StoredDataBinder(typeof(PlayerStatusData));
				return (PlayerStatusData)bf.Deserialize(ms);
			}
			catch (Exception e)
			{
				// A failed BinaryFormatter read may have consumed bytes, so the stream is rewound
				// before protobuf reads it from offset zero.
				ms.Seek(0, SeekOrigin.Begin);
				return ProtoBuf.Serializer.Deserialize<PlayerStatusData>(ms);
			}
		}
	}

	public byte[] Serialize()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			ProtoBuf.Serializer.Serialize<PlayerStatusData>(ms, this);
			return ms.ToArray();
		}
	}

	public void LoginDateChange()
	{
		beginnerEncourageTimes = BEGINNER_ENCOURAGE_TIMES;
		upload();
	}

	/// <summary>
	/// 使用新手鼓勵的時候呼叫。無法直接設定為 false
	/// </summary>
	public void UseBeginnerEncourage()
	{
		// There is no lower bound: at 0 this gives -1, and haveBeginnerEncourage stays false until
		// LoginDateChange refills it.
		beginnerEncourageTimes--;
		upload();
	}

	void upload()
	{
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		
		setter.BeginSet();
		
		setter.statusData = this;
		
		setter.EndSet();
	}
}
