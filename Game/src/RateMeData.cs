/*
 * Decides whether the rate prompt may be shown: never after LogRated, and otherwise only when more
 * than 48 hours have passed since the last LogCancel, measured in local DateTime.Now. Each log
 * call stores the object through a UserCustomDataSetter.
 */
using System;
using System.IO;
using ProtoBuf;
using System.Runtime.Serialization.Formatters.Binary;
using PVPSdk;
using UnityEngine;

[Serializable]
[ProtoContract()]
public class RateMeData
{
	[ProtoMember(1)]
	bool rated;

	[ProtoMember(2)]
	DateTime lastCancelTime;

	public RateMeData()
	{
		rated = false;
		// Tick zero is year 1, so a new record passes the 48-hour test at once.
		lastCancelTime = new DateTime(0);
	}

	public bool canRateMeNow
	{
		get
		{
			// Example: a cancel at 10:00 Monday gives true from just after 10:00 Wednesday, while
			// exactly 48 hours is still false.
			return ((!rated) && (DateTime.Now - lastCancelTime > new TimeSpan(48, 0, 0)));
		}
	}

	public static bool isRewardRateAction
	{
		get
		{
			return RuntimeGameConfigs.instance.constant.GetConstantIntValue("Rate") == 1;
		}
	}

	public static RateMeData Deserialize(byte[] data)
	{
		using (MemoryStream ms = new MemoryStream(data))
		{
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new StoredDataBinder(typeof(RateMeData));
				return (RateMeData)bf.Deserialize(ms);
			}
			catch (Exception e)
			{
				ms.Seek(0, SeekOrigin.Begin);
				return ProtoBuf.Serializer.Deserialize<RateMeData>(ms);
			}
		}
	}

	public byte[] Serialize()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			ProtoBuf.Serializer.Serialize<RateMeData>(ms, this);
			return ms.ToArray();
		}
	}

	public void LogRated()
	{
		rated = true;
		upload();
	}

	public void LogCancel()
	{
		lastCancelTime = DateTime.Now;
		upload();
	}

	void upload()
	{
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		
		setter.BeginSet();
		
		setter.rateMeData = this;
		
		setter.EndSet();
	}
}
