/*
 * Counts the share rewards taken on the current local day and prices the next one. It saves itself
 * with BinaryFormatter and pushes itself through UserCustomDataSetter after each gain.
 */
using UnityEngine;
using PVPSdk;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

[System.SerializableAttribute]
public class ShareReward:IShareReward {
	int gainTimes=0;
	System.DateTime lastGainTime;
	[System.NonSerialized]
	GameMoney basicReward=new GameMoney(100);

	public ShareReward()
	{
		lastGainTime=System.DateTime.Now;
	}

	/// <summary>
	/// Any type name other than ShareReward's full name throws, so this binder rebuilds no other
	/// class.
	/// </summary>
	sealed class ShareRewardBinder:SerializationBinder
	{
		public override System.Type BindToType(string assemblyName,string typeName)
		{
			if(typeName==typeof(ShareReward).FullName)
			{
				return typeof(ShareReward);
			}
			throw new SerializationException("Unexpected type: "+typeName);
		}
	}
	
	static public ShareReward Deserialize(byte[] bytes)
	{
		using (MemoryStream ms=new MemoryStream(bytes))
		{
			BinaryFormatter bf=new BinaryFormatter();
			bf.Binder=new ShareRewardBinder();
			return (ShareReward)bf.Deserialize(ms);
		}
	}

	/// <summary>
	/// basicReward is skipped by serialization, so it is rebuilt here after loading.
	/// </summary>
	[OnDeserialized]
	void onDeserialized(StreamingContext context)
	{
		basicReward=new GameMoney(100);
	}

	public byte[]  Serialize()
	{
		using (MemoryStream ms=new MemoryStream())
		{
			BinaryFormatter f=new BinaryFormatter();
			f.Serialize(ms,this);
			return ms.ToArray();
		}
	}

	public GameMoney GetCurrentReward()
	{
		updateGainTimes();

		// The gains so far today pick the reward: 0 gives basicReward times 5, 2 gives times 3, 5
		// gives basicReward, and 10 or more gives zero.
		switch(gainTimes)
		{
		case 0:
			return basicReward*5;
		case 1:
			return basicReward*4;
		case 2:
			return basicReward*3;
		default:
			if(gainTimes<10)
			{
				return basicReward;
			}
			else
				return GameMoney.zero;
		}
	}

	public void GainReward(int times=1)
	{
		updateGainTimes();
		gainTimes+=times;
		lastGainTime=System.DateTime.Now;
		upload();
	}
	
	void updateGainTimes()
	{
		System.DateTime current=System.DateTime.Now;
		// This compares calendar dates only, so the count resets after local midnight, and
		// lastGainTime is left for GainReward to set.
		if(current.Date>lastGainTime.Date)
		{
			gainTimes=0;
		}
	}

	void upload()
	{
		UserCustomDataSetter setter=new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		setter.BeginSet();
		setter.shareReward=this;
		setter.EndSet();
	}
}
