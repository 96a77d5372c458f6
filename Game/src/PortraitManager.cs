/*
 * Tracks which portraits the player owns, which one is selected and when each was first selected,
 * keyed by the PortraitType integer value. Ownership bits live in a ByteStorage flag set, the
 * selection lives in usingIndex, and first-use server times live in _startUseTime. SetPurchase and
 * UsePortrait change the state and then push the whole object through a UserCustomDataSetter.
 * Loading tries BinaryFormatter first, then protobuf from the rewound stream.
 */
using System;
using PVPSdk;
using System.IO;
using ProtoBuf;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
[ProtoContract()]
public class PortraitManager
{
	/// <summary>
	/// 紀錄所有 player 擁有的頭像
	/// </summary>
	[ProtoMember(1)]
	ByteStorage purchaseData;

	[ProtoMember(2)]
	int usingIndex;

	[ProtoMember(3)]
	Dictionary<int, int> _startUseTime = new Dictionary<int, int>();

	public PortraitManager()
	{
		purchaseData = new ByteStorage();
	}

	public PortraitType usingPortrait{ get{ return (PortraitType)usingIndex; } }

	/// <summary>
	/// The bare constructor leaves no portrait owned, so this factory marks normal as both owned
	/// and selected.
	/// </summary>
	public static PortraitManager CreateNewPortraitManager()
	{
		var manager = new PortraitManager();
		manager.purchaseData.SetFlag((int)PortraitType.normal, true);
		manager.usingIndex = (int)PortraitType.normal;
		return manager;
	}

	public byte[] Serialize()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			ProtoBuf.Serializer.Serialize<PortraitManager>(ms, this);
			return ms.ToArray();
		}
	}


	public static PortraitManager Deserialize(byte[] data)
	{
		using (MemoryStream ms = new MemoryStream(data))
		{
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				// The binder gets every type that a BinaryFormatter graph of this class holds,
				// including the dictionary's pair and comparer types.
				bf.Binder = new StoredDataBinder(typeof(PortraitManager), typeof(ByteStorage), typeof(List<byte>), typeof(Dictionary<int, int>), typeof(KeyValuePair<int, int>), EqualityComparer<int>.Default.GetType());
				return (PortraitManager)bf.Deserialize(ms);
			}
			catch (Exception e)
			{
				ms.Seek(0, SeekOrigin.Begin);
				return (PortraitManager)ProtoBuf.Serializer.Deserialize<PortraitManager>(ms);
			}
		}
	}

	/// <summary>
	/// 檢查擁有頭像
	/// </summary>
	/// <returns><c>true</c>, if owned was ised, <c>false</c> otherwise.</returns>
	public bool IsPurchased(PortraitType type)
	{
		return purchaseData.GetFlag((int)type);		
	}

	public void SetPurchase(PortraitType type)
	{
		purchaseData.SetFlag((int)type, true);
		saveChange();
	}

	/// <summary>
	/// 使用頭像
	/// </summary>
	public void UsePortrait(PortraitType type)
	{
		usingIndex = (int)type;

		if (!_startUseTime.ContainsKey((int)type))
		{
			// Only the first selection of a type is recorded, so later selections keep the
			// original server time.
			_startUseTime[(int)type] = LoginService.serverTime;
		}
		
		saveChange();
	}

	/// <summary>
	/// True once the type has ever been selected through UsePortrait, whatever time value is
	/// stored.
	/// </summary>
	public bool InUseTime(PortraitType type)
	{
		if(_startUseTime.ContainsKey((int)type))
		{
			return true;
		}
		return false;
	}

	public bool IsDisplay(PortraitType type)
	{
		return RuntimeGameConfigs.instance.portrait.GetConfig(type).display;
	}

	void saveChange()
	{
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		
		setter.BeginSet();
		
		setter.portrait = this;
		
		setter.EndSet();
	}
}
