/*
 * Defines the protobuf-net message contracts for leaderboard score submission, app-player custom
 * data and info lookup, server time, and the social features: friends, challenges and friend
 * requests. Each class only holds data, and protobuf-net reads the ProtoContract and ProtoMember
 * attributes to map every property to a numbered field, so the tag numbers, not the property
 * names, fix the wire format. Members marked IsRequired are written even when they hold their
 * type's default value. Optional scalars carry a DefaultValue, so a value equal to it is skipped
 * on write and restored on read. Repeated fields are getter-only lists created with the object,
 * and every class keeps an extension object for fields it does not declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace PVPProtobuf
{
	#region [Messages]

	#region [Leaderboard]
	/// <summary>
	/// Score submission with four required fields and one optional field, league_id; fields 1 to 4
	/// are always on the wire, even when they are zero.
	/// </summary>
	[Serializable, ProtoContract(Name = "Leaderboard_SubmitScore_Request")]
	internal class Leaderboard_SubmitScore_Request : IExtensible
		{
			internal Leaderboard_SubmitScore_Request() {}

			private string _id;
			[ProtoMember(1, IsRequired = true, Name = "id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			internal string id
			{
				get { return _id; }
				set { _id = value; }
			}
			private uint _score;
			/// <summary>
			/// A uint written with TwosComplement becomes a plain varint, so small scores stay
			/// short: 300 takes two bytes. A negative score cannot be represented in this field.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name = "score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			internal uint score
			{
				get { return _score; }
				set { _score = value; }
			}
			private int _type;
			[ProtoMember(3, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			internal int type
			{
				get { return _type; }
				set { _type = value; }
			}
			private int _submit_mark;
			[ProtoMember(4, IsRequired = true, Name = "submit_mark", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			internal int submit_mark
			{
				get { return _submit_mark; }
				set { _submit_mark = value; }
			}
			private int _league_id = default(int);
			/// <summary>
			/// Optional with a default of 0, so a league_id of 0 is never written, and a message
			/// without field 5 reads back as 0. The receiver cannot tell "absent" from "league 0".
			/// </summary>
			[ProtoMember(5, IsRequired = false, Name = "league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
			internal int league_id
			{
				get { return _league_id; }
				set { _league_id = value; }
			}
			private IExtension extensionObject;
			/// <summary>
			/// Explicit IExtensible implementation. The field is passed by ref so
			/// Extensible.GetExtensionObject can create and store the holder on first use when
			/// createIfMissing is true. Otherwise it returns whatever is already there. The same
			/// pattern repeats in every class below.
			/// </summary>
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	#endregion

	#region [AppPlayer]

	/// <summary>
	/// Reply to a custom-data update: a command id and a count, followed by four repeated
	/// collections of changed, deleted and checked entries.
	/// </summary>
	[Serializable, ProtoContract(Name = "AppPlayer_UpdateCustomData_Response")]
		internal class AppPlayer_UpdateCustomData_Response : IExtensible
		{
			internal AppPlayer_UpdateCustomData_Response() {}

			private int _command_id;
			[ProtoMember(1, IsRequired = true, Name = "command_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			internal int command_id
			{
				get { return _command_id; }
				set { _command_id = value; }
			}
			private uint _custom_data_number;
			[ProtoMember(2, IsRequired = true, Name = "custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			internal uint custom_data_number
			{
				get { return _custom_data_number; }
				set { _custom_data_number = value; }
			}
			/// <summary>
			/// The list is readonly and has no setter, so callers fill it with Add rather than
			/// assigning a new list. The deserializer likewise appends to this instance. An empty
			/// list writes nothing and reads back as empty, not null.
			/// </summary>
			private readonly List<PVPProtobuf.Pair> _updated_data = new List<PVPProtobuf.Pair>();
			[ProtoMember(3, Name = "updated_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
			internal List<PVPProtobuf.Pair> updated_data
			{
				get { return _updated_data; }
			}

			/// <summary>
			/// Each string is written as its own field-4 entry, so order is kept and duplicates are
			/// sent as they stand.
			/// </summary>
			private readonly List<string> _deleted_data = new List<string>();
			[ProtoMember(4, Name = "deleted_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
			internal List<string> deleted_data
			{
				get { return _deleted_data; }
			}

			private readonly List<Pair> _check_data = new List<Pair>();
			[ProtoMember(5, Name = "check_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
			internal List<Pair> check_data
			{
				get { return _check_data; }
			}

			private readonly List<string> _check_data_not_exist = new List<string>();
			[ProtoMember(6, Name = "check_data_not_exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
			internal List<string> check_data_not_exist
			{
				get { return _check_data_not_exist; }
			}

			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

	/// <summary>
	/// Lookup request holding only a list of player ids. With an empty list the message body is
	/// empty.
	/// </summary>
	[Serializable, ProtoContract(Name = "AppPlayer_GetPlayerInfo_Request")]
	internal class AppPlayer_GetPlayerInfo_Request : IExtensible
	{
		internal AppPlayer_GetPlayerInfo_Request() {}

		private readonly List<ulong> _member_player_ids = new List<ulong>();
		/// <summary>
		/// No IsPacked is set, so each id is sent as its own tagged varint rather than in one
		/// packed block.
		/// </summary>
		[ProtoMember(1, Name = "member_player_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal List<ulong> member_player_ids
		{
			get { return _member_player_ids; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Reply carrying one AppPlayerInfo per returned player in field 1. Its length need not match
	/// the request's id list, because nothing here links the two.
	/// </summary>
	[Serializable, ProtoContract(Name = "AppPlayer_GetPlayerInfo_Response")]
	internal class AppPlayer_GetPlayerInfo_Response : IExtensible
	{
		internal AppPlayer_GetPlayerInfo_Response() {}

		private readonly List<AppPlayerInfo> _player_infos = new List<AppPlayerInfo>();
		[ProtoMember(1, Name = "player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal List<AppPlayerInfo> player_infos
		{
			get { return _player_infos; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	#endregion

	#region [Socket]

	/// <summary>
	/// Server time reply with a single required field.
	/// </summary>
	[Serializable, ProtoContract(Name = "Socket_GetServerTime_Response")]
	internal class Socket_GetServerTime_Response : IExtensible
	{
		internal Socket_GetServerTime_Response() {}

		private Double _server_time;
		/// <summary>
		/// Required, so the value goes on the wire even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal Double server_time
		{
			get { return _server_time; }
			set { _server_time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	#endregion

	#region [Social]

	/// <summary>
	/// One friend entry: seven required fields and an optional access token. Every required string
	/// is sent on each write, whatever its content.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_Friend")]
	internal class Social_Friend : IExtensible
	{
		internal Social_Friend() {}

		private ulong _player_id;
		[ProtoMember(1, IsRequired = true, Name = "player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _facebook_uid;
		[ProtoMember(2, IsRequired = true, Name = "facebook_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string facebook_uid
		{
			get { return _facebook_uid; }
			set { _facebook_uid = value; }
		}
		private string _name;
		[ProtoMember(3, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _avatar;
		[ProtoMember(4, IsRequired = true, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}
		private string _country_code;
		[ProtoMember(5, IsRequired = true, Name = "country_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string country_code
		{
			get { return _country_code; }
			set { _country_code = value; }
		}
		private int _source_from;
		[ProtoMember(6, IsRequired = true, Name = "source_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int source_from
		{
			get { return _source_from; }
			set { _source_from = value; }
		}
		private bool _is_installed;
		[ProtoMember(7, IsRequired = true, Name = "is_installed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_installed
		{
			get { return _is_installed; }
			set { _is_installed = value; }
		}
		private string _player_info_access_token = string.Empty;
		/// <summary>
		/// The backing field starts at the same value as its DefaultValue. A token left unset is
		/// therefore not written, and a message lacking field 8 reads back with that value rather
		/// than null.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "player_info_access_token", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		internal string player_info_access_token
		{
			get { return _player_info_access_token; }
			set { _player_info_access_token = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Minimal entry with two required strings, used as the element type of the friend-list reply's
	/// second list.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_Facebook_Invitable_Friend")]
	internal class Social_Facebook_Invitable_Friend : IExtensible
	{
		internal Social_Facebook_Invitable_Friend() {}

		private string _facebook_uid;
		[ProtoMember(1, IsRequired = true, Name = "facebook_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string facebook_uid
		{
			get { return _facebook_uid; }
			set { _facebook_uid = value; }
		}
		private string _name;
		[ProtoMember(2, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Challenge request naming a lobby and the challenged player's id; both fields are required.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_SubmitChallenge_Request")]
	internal class Social_SubmitChallenge_Request : IExtensible
	{
		internal Social_SubmitChallenge_Request() {}

		private int _lobby_id;
		[ProtoMember(1, IsRequired = true, Name = "lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int lobby_id
		{
			get { return _lobby_id; }
			set { _lobby_id = value; }
		}
		private ulong _challenge_player_id;
		[ProtoMember(2, IsRequired = true, Name = "challenge_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong challenge_player_id
		{
			get { return _challenge_player_id; }
			set { _challenge_player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Two independent repeated fields: friends as Social_Friend and invitable entries as
	/// Social_Facebook_Invitable_Friend. Either may arrive empty.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_GetFriendList_Response")]
	internal class Social_GetFriendList_Response : IExtensible
	{
		internal Social_GetFriendList_Response() {}

		private readonly List<Social_Friend> _friends = new List<Social_Friend>();
		[ProtoMember(1, Name = "friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal List<Social_Friend> friends
		{
			get { return _friends; }
		}
		/// <summary>
		/// Facebook friends who do not play yet, as in the token protocol's reply.
		/// </summary>
		private readonly List<Social_Facebook_Invitable_Friend> _facebook_invitable_friends = new List<Social_Facebook_Invitable_Friend>();
		[ProtoMember(2, Name = "facebook_invitable_friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal List<Social_Facebook_Invitable_Friend> facebook_invitable_friends
		{
			get { return _facebook_invitable_friends; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Broadcast announcing a challenge: the string key, the lobby, and the challenger's id, name
	/// and avatar. A string key as tag 1 recurs in the take-up, cancel, other-cancel and finished
	/// messages below.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_ReceivedChallenge_Broadcast")]
	internal class Social_ReceivedChallenge_Broadcast : IExtensible
	{
		internal Social_ReceivedChallenge_Broadcast() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private int _lobby_id;
		[ProtoMember(2, IsRequired = true, Name = "lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int lobby_id
		{
			get { return _lobby_id; }
			set { _lobby_id = value; }
		}
		private ulong _challenge_player_id;
		[ProtoMember(3, IsRequired = true, Name = "challenge_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong challenge_player_id
		{
			get { return _challenge_player_id; }
			set { _challenge_player_id = value; }
		}
		private string _challenge_name;
		[ProtoMember(4, IsRequired = true, Name = "challenge_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string challenge_name
		{
			get { return _challenge_name; }
			set { _challenge_name = value; }
		}
		private string _challenge_avatar;
		[ProtoMember(5, IsRequired = true, Name = "challenge_avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string challenge_avatar
		{
			get { return _challenge_avatar; }
			set { _challenge_avatar = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Take-up request pairing a key with the is_takeUped flag. Both fields are required, so false
	/// is written explicitly.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_TakeUpChallenge_Request")]
	internal class Social_TakeUpChallenge_Request : IExtensible
	{
		internal Social_TakeUpChallenge_Request() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private bool _is_takeUped;
		[ProtoMember(2, IsRequired = true, Name = "is_takeUped", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_takeUped
		{
			get { return _is_takeUped; }
			set { _is_takeUped = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Cancel request carrying only the key.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_CancelChallenge_Request")]
	internal class Social_CancelChallenge_Request : IExtensible
	{
		internal Social_CancelChallenge_Request() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Same two fields and tags as the take-up request, so one message's bytes would also parse as
	/// the other.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_TakeUpChallenge_Response")]
	internal class Social_TakeUpChallenge_Response : IExtensible
	{
		internal Social_TakeUpChallenge_Response() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private bool _is_takeUped;
		[ProtoMember(2, IsRequired = true, Name = "is_takeUped", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_takeUped
		{
			get { return _is_takeUped; }
			set { _is_takeUped = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Cancel broadcast with the key and the player id; both are required.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_OtherCancelChallenge_Broadcast")]
	internal class Social_OtherCancelChallenge_Broadcast : IExtensible
	{
		internal Social_OtherCancelChallenge_Broadcast() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private ulong _challenge_player_id;
		[ProtoMember(2, IsRequired = true, Name = "challenge_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong challenge_player_id
		{
			get { return _challenge_player_id; }
			set { _challenge_player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Only the key is required. The remaining scalars and room_info are optional, and
	/// app_player_infos may be empty, so a minimal message carries just field 1.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_TakeUpChallengeFinished_Broadcast")]
	internal class Social_TakeUpChallengeFinished_Broadcast : IExtensible
	{
		internal Social_TakeUpChallengeFinished_Broadcast() {}

		private string _key;
		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private ulong _challenge_player_id = default(ulong);
		/// <summary>
		/// Defaults to 0, and a value of 0 is not written. Readers see 0 both when it was sent as 0
		/// and when it was left out.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "challenge_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(ulong))]
		internal ulong challenge_player_id
		{
			get { return _challenge_player_id; }
			set { _challenge_player_id = value; }
		}
		private int _lobby_id = default(int);
		[ProtoMember(3, IsRequired = false, Name = "lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		internal int lobby_id
		{
			get { return _lobby_id; }
			set { _lobby_id = value; }
		}
		private RoomInfo _room_info = null;
		/// <summary>
		/// A null room_info matches the DefaultValue and is omitted. Readers must handle null when
		/// field 4 is absent.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "room_info", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
		internal RoomInfo room_info
		{
			get { return _room_info; }
			set { _room_info = value; }
		}
		private readonly List<AppPlayerInfo> _app_player_infos = new List<AppPlayerInfo>();
		[ProtoMember(5, Name = "app_player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal List<AppPlayerInfo> app_player_infos
		{
			get { return _app_player_infos; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Friend request addressed by target player id.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_AddFriend_Request")]
	internal class Social_AddFriend_Request : IExtensible
	{
		internal Social_AddFriend_Request() {}

		private ulong _to_player_id;
		[ProtoMember(1, IsRequired = true, Name = "to_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong to_player_id
		{
			get { return _to_player_id; }
			set { _to_player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Reply echoing a single target player id.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_AddFriend_Response")]
	internal class Social_AddFriend_Response : IExtensible
	{
		internal Social_AddFriend_Response() {}

		private ulong _to_player_id;
		[ProtoMember(1, IsRequired = true, Name = "to_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong to_player_id
		{
			get { return _to_player_id; }
			set { _to_player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Answer to a friend request: the requester's id and whether it was agreed.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_AcceptFriend_Request")]
	internal class Social_AcceptFriend_Request : IExtensible
	{
		internal Social_AcceptFriend_Request() {}

		private ulong _from_player_id;
		[ProtoMember(1, IsRequired = true, Name = "from_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong from_player_id
		{
			get { return _from_player_id; }
			set { _from_player_id = value; }
		}
		private bool _is_agreed;
		[ProtoMember(2, IsRequired = true, Name = "is_agreed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_agreed
		{
			get { return _is_agreed; }
			set { _is_agreed = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Reply holding a list of requester ids plus one is_friend flag for all of them. An empty list
	/// still sends the flag.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_AcceptFriend_Response")]
	internal class Social_AcceptFriend_Response : IExtensible
	{
		internal Social_AcceptFriend_Response() {}

		private readonly List<ulong> _from_player_ids = new List<ulong>();
		[ProtoMember(1, Name = "from_player_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal List<ulong> from_player_ids
		{
			get { return _from_player_ids; }
		}

		private bool _is_friend;
		[ProtoMember(2, IsRequired = true, Name = "is_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_friend
		{
			get { return _is_friend; }
			set { _is_friend = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Broadcast with a player id and a required is_friend flag.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_AcceptFriend_Broadcast")]
	internal class Social_AcceptFriend_Broadcast : IExtensible
	{
		internal Social_AcceptFriend_Broadcast() {}

		private ulong _to_player_id;
		[ProtoMember(1, IsRequired = true, Name = "to_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong to_player_id
		{
			get { return _to_player_id; }
			set { _to_player_id = value; }
		}
		private bool _is_friend;
		[ProtoMember(2, IsRequired = true, Name = "is_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_friend
		{
			get { return _is_friend; }
			set { _is_friend = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Id, name and avatar of a non-friend player; all three fields are required.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_Stranger")]
	internal class Social_Stranger : IExtensible
	{
		internal Social_Stranger() {}

		private ulong _player_id;
		[ProtoMember(1, IsRequired = true, Name = "player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _name;
		[ProtoMember(2, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _avatar;
		[ProtoMember(3, IsRequired = true, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Broadcast pairing the required is_all flag with a possibly empty list of Social_Stranger
	/// entries. The flag is sent even when the list is empty.
	/// </summary>
	[Serializable, ProtoContract(Name = "Social_NewFriendNeedDeleterminied_Broadcast")]
	internal class Social_NewFriendNeedDeleterminied_Broadcast : IExtensible
	{
		internal Social_NewFriendNeedDeleterminied_Broadcast() {}

		private bool _is_all;
		[ProtoMember(1, IsRequired = true, Name = "is_all", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_all
		{
			get { return _is_all; }
			set { _is_all = value; }
		}
		private readonly List<Social_Stranger> _list = new List<Social_Stranger>();
		[ProtoMember(2, Name = "list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal List<Social_Stranger> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	#endregion
	#endregion
}
