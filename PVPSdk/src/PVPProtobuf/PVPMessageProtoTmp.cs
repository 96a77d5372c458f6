/*
 * Declares protobuf-net message contracts for the PVP SDK's room, lobby matchmaking, connection,
 * friend and player-data exchanges. Each class is a plain data holder whose members map to
 * numbered wire fields through ProtoMember tags. protobuf-net creates each instance through its
 * internal parameterless constructor and then fills the properties by tag. Required members are
 * written on every send, and optional members are skipped when they equal their DefaultValue.
 * Repeated members are getter-only lists that the serializer appends into. Every class implements
 * IExtensible, so fields with tags it doesn't declare are kept in a lazily created extension
 * object instead of being dropped.
 */
namespace PVPProtobuf
{
	/// <summary>
	/// Carries a room custom-data change: a player id, a command id, a number, the pairs being set,
	/// the keys being removed, and optional time and range values. On the wire only tag numbers
	/// identify fields. Renaming a property is harmless, but renumbering one breaks the exchange
	/// with the other side.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Room_UpdateRoomCustomData_Broadcast")]
	internal class Room_UpdateRoomCustomData_Broadcast : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Gives protobuf-net an empty instance to fill during deserialization; every member keeps
		/// its initializer until a matching tag is read.
		/// </summary>
		internal Room_UpdateRoomCustomData_Broadcast() {}
    
		private ulong _member_player_id;
		/// <summary>
		/// Required, so protobuf-net writes tag 1 on every serialize, even when the id is 0. The
		/// receiver therefore always gets an explicit value, encoded as a plain varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"member_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong member_player_id
		{
			get { return _member_player_id; }
			set { _member_player_id = value; }
		}
		private int _command_id;
		/// <summary>
		/// Required like tag 1, so a command id of 0 is still written rather than left implied.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"command_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int command_id
		{
			get { return _command_id; }
			set { _command_id = value; }
		}
		private uint _custom_data_number;
		/// <summary>
		/// Unsigned and required; a value such as 5 is written as tag 3 followed by a one-byte
		/// varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal uint custom_data_number
		{
			get { return _custom_data_number; }
			set { _custom_data_number = value; }
		}
		/// <summary>
		/// Repeated field: the list is created once and the property has no setter. protobuf-net
		/// appends each decoded entry into this same list, and senders fill it with Add. An empty
		/// list writes nothing, and the reader then sees an empty list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _updated_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(4, Name=@"updated_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> updated_data
		{
			get { return _updated_data; }
		}
	
		/// <summary>
		/// Keys removed in this change, each written as its own tag-5 string entry in list order;
		/// parsing appends them in the same order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _deleted_data = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(5, Name=@"deleted_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> deleted_data
		{
			get { return _deleted_data; }
		}
	
		/// <summary>
		/// Optional with DefaultValue 0. When the value is 0 the field is left out, and a reader
		/// that finds no tag 6 keeps the initializer 0, so absent and zero read the same.
		/// </summary>
		private double _round_server_time = default(double);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"round_server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(double))]
		internal double round_server_time
		{
			get { return _round_server_time; }
			set { _round_server_time = value; }
		}
		/// <summary>
		/// Same optional rule as round_server_time. The initializer and the DefaultValue attribute
		/// agree on 0, which keeps an omitted field and a zero value indistinguishable.
		/// </summary>
		private double _server_time = default(double);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(double))]
		internal double server_time
		{
			get { return _server_time; }
			set { _server_time = value; }
		}
		/// <summary>
		/// Optional int defaulting to 0; only non-zero values reach the wire.
		/// </summary>
		private int _update_range = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"update_range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int update_range
		{
			get { return _update_range; }
			set { _update_range = value; }
		}
		/// <summary>
		/// Holds fields read with tags this class doesn't declare. It starts null, and the helper
		/// creates it only when createIfMissing is true, so a message with no unknown fields never
		/// allocates one.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation called by protobuf-net. Passing the field by ref
		/// lets Extensible.GetExtensionObject store a newly created extension back into this
		/// instance for later calls.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Single-field message. Because number is required, even a value of 0 is sent on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Room_RandomList_Request")]
	internal class Room_RandomList_Request : global::ProtoBuf.IExtensible
	{
		internal Room_RandomList_Request() {}
    
		/// <summary>
		/// Required int at tag 1. Negative values written with TwosComplement take a ten-byte
		/// varint.
		/// </summary>
		private int _number;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int number
		{
			get { return _number; }
			set { _number = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Holds only a repeated int list. When the list is empty the serialized body is empty, and
	/// parsing that body yields an instance with an empty items list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Room_RandomList_Broadcast")]
	internal class Room_RandomList_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Room_RandomList_Broadcast() {}
    
		/// <summary>
		/// Not packed, so each element is written as its own tag-1 varint. For example, items {3,
		/// 7} serialize as two separate tag-1 entries, and parsing appends 3 and then 7.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _items = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal global::System.Collections.Generic.List<int> items
		{
			get { return _items; }
		}
	
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Matchmaking request in which standard is the only required value. The other seven members
	/// are optional and are omitted whenever they hold their declared default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Lobby_MatchOpponent_Request")]
	internal class Lobby_MatchOpponent_Request : global::ProtoBuf.IExtensible
	{
		internal Lobby_MatchOpponent_Request() {}
    
		/// <summary>
		/// Required, so it is always written, including when it is 0.
		/// </summary>
		private int _standard;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"standard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int standard
		{
			get { return _standard; }
			set { _standard = value; }
		}
		/// <summary>
		/// Optional with default 0: a lobby id of 0 is not sent, and a receiver that sees no tag 2
		/// reads 0.
		/// </summary>
		private int _lobby_id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int lobby_id
		{
			get { return _lobby_id; }
			set { _lobby_id = value; }
		}
		/// <summary>
		/// range, rangeUp and rangeDown default to -1, and each field initializer matches its
		/// DefaultValue attribute. A value of -1 is never written, and a reader that doesn't see
		/// the tag keeps -1. If an initializer were changed to 0 while the attribute stayed -1, a
		/// sender's -1 would be omitted and then read back as 0. Any other negative value, such as
		/// -2, costs a ten-byte varint under TwosComplement.
		/// </summary>
		private int _range = -1;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(-1)]
		internal int range
		{
			get { return _range; }
			set { _range = value; }
		}
		/// <summary>
		/// Optional int defaulting to 0, so only non-zero values are transmitted.
		/// </summary>
		private int _wait_for_match = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wait_for_match", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int wait_for_match
		{
			get { return _wait_for_match; }
			set { _wait_for_match = value; }
		}
		/// <summary>
		/// Optional with default 0; absent and zero are indistinguishable to the receiver.
		/// </summary>
		private int _cluster_id = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cluster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int cluster_id
		{
			get { return _cluster_id; }
			set { _cluster_id = value; }
		}
		/// <summary>
		/// Follows the same -1 default rule as range, at tag 6.
		/// </summary>
		private int _rangeUp = -1;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rangeUp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(-1)]
		internal int rangeUp
		{
			get { return _rangeUp; }
			set { _rangeUp = value; }
		}
		/// <summary>
		/// Follows the same -1 default rule as range, at tag 7.
		/// </summary>
		private int _rangeDown = -1;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rangeDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(-1)]
		internal int rangeDown
		{
			get { return _rangeDown; }
			set { _rangeDown = value; }
		}
		/// <summary>
		/// Optional with default 0, so a version_id of 0 never appears in the payload.
		/// </summary>
		private int _version_id = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"version_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int version_id
		{
			get { return _version_id; }
			set { _version_id = value; }
		}
		/// <summary>
		/// Lazily created store for unrecognised tags, shared with protobuf-net through the
		/// IExtensible method below.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Mixes a required flag with optional and repeated members. A response may therefore arrive
	/// with no room, no lobby name and empty lists, and receivers get defaults in those cases.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Lobby_MatchOpponent_Response")]
	internal class Lobby_MatchOpponent_Response : global::ProtoBuf.IExtensible
	{
		internal Lobby_MatchOpponent_Response() {}
    
		/// <summary>
		/// Required bool, written as a varint 0 or 1 on every send, so false is explicit on the
		/// wire.
		/// </summary>
		private bool _is_match_finished;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_match_finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal bool is_match_finished
		{
			get { return _is_match_finished; }
			set { _is_match_finished = value; }
		}
		/// <summary>
		/// Repeated nested messages, each encoded as its own length-delimited tag-2 entry; a reader
		/// appends them in arrival order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerMiniInfo> _opponent_mini_info = new global::System.Collections.Generic.List<PlayerMiniInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"opponent_mini_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<PlayerMiniInfo> opponent_mini_info
		{
			get { return _opponent_mini_info; }
		}
	
		/// <summary>
		/// Optional with default 0; a lobby id of 0 is not written.
		/// </summary>
		private int _lobby_id = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		internal int lobby_id
		{
			get { return _lobby_id; }
			set { _lobby_id = value; }
		}
		/// <summary>
		/// Initialized to string.Empty rather than null, matching DefaultValue(""). An empty name
		/// is therefore not written, and a reader that finds no tag 4 gets an empty string instead
		/// of null.
		/// </summary>
		private string _lobby_name = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"lobby_name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		internal string lobby_name
		{
			get { return _lobby_name; }
			set { _lobby_name = value; }
		}
		/// <summary>
		/// Optional nested message defaulting to null. When it is null nothing is written, and a
		/// reader that gets no tag 5 leaves it null, so callers need a null check before using it.
		/// </summary>
		private RoomInfo _room_info = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"room_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		internal RoomInfo room_info
		{
			get { return _room_info; }
			set { _room_info = value; }
		}
		/// <summary>
		/// Repeated list at tag 6; the list stays empty when the sender added nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AppPlayerInfo> _app_player_infos = new global::System.Collections.Generic.List<AppPlayerInfo>();
		[global::ProtoBuf.ProtoMember(6, Name=@"app_player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<AppPlayerInfo> app_player_infos
		{
			get { return _app_player_infos; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Declares tags 1 and 3 only, so a tag-2 field arriving from the other side goes into the
	/// extension object rather than a property. ProtoContractAttribute is the full name of the same
	/// attribute used as ProtoContract elsewhere.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"Lobby_MatchOpponent_Broadcast")]
	internal class Lobby_MatchOpponent_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Lobby_MatchOpponent_Broadcast() {}
    
		/// <summary>
		/// Optional nested message defaulting to null, so it is written only when set.
		/// </summary>
		private PlayerMiniInfo _opponent_mini_info = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"opponent_mini_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		internal PlayerMiniInfo opponent_mini_info
		{
			get { return _opponent_mini_info; }
			set { _opponent_mini_info = value; }
		}
		/// <summary>
		/// Optional with default 0, so an id of 0 is never written and reads back as 0 when absent.
		/// Both members are optional, so a message may carry either one, both or neither.
		/// </summary>
		private ulong _leave_player_id = default(ulong);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"leave_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		internal ulong leave_player_id
		{
			get { return _leave_player_id; }
			set { _leave_player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Unlike Lobby_MatchOpponent_Response, room_info here is required at tag 1, and the player
	/// list moves to tag 2. The two classes therefore do not share a wire layout.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Lobby_MatchOpponentFinished_Broadcast")]
	internal class Lobby_MatchOpponentFinished_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Lobby_MatchOpponentFinished_Broadcast() {}
    
		/// <summary>
		/// Required, with no initializer, so it stays null until it is assigned or parsed.
		/// </summary>
		private RoomInfo _room_info;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal RoomInfo room_info
		{
			get { return _room_info; }
			set { _room_info = value; }
		}
		/// <summary>
		/// Repeated list at tag 2, created empty and filled by Add or by the parser.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AppPlayerInfo> _app_player_infos = new global::System.Collections.Generic.List<AppPlayerInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"app_player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<AppPlayerInfo> app_player_infos
		{
			get { return _app_player_infos; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// This and the two broadcasts that follow share one shape: a single required ulong at tag 1.
	/// Their bytes are interchangeable, so which class to parse with must be decided outside the
	/// payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"Connection_OtherConnectionJitter_Broadcast")]
	internal class Connection_OtherConnectionJitter_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Connection_OtherConnectionJitter_Broadcast() {}
    
		/// <summary>
		/// Required, so a player_id of 0 is still written as tag 1.
		/// </summary>
		private ulong _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Same single-field layout as the jitter broadcast, so the payload alone does not tell the two
	/// apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"Connection_OtherConnectingRecovery_Broadcast")]
	internal class Connection_OtherConnectingRecovery_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Connection_OtherConnectingRecovery_Broadcast() {}
    
		/// <summary>
		/// Required ulong written as a plain varint.
		/// </summary>
		private ulong _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Third class with the identical tag-1 ulong layout.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"Connection_OtherConnectionLosed_Broadcast")]
	internal class Connection_OtherConnectionLosed_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Connection_OtherConnectionLosed_Broadcast() {}
    
		/// <summary>
		/// Required like the other player_id members in this group.
		/// </summary>
		private ulong _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Wraps room_data as one length-delimited byte field; the serializer copies the bytes without
	/// looking inside them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Room_CompleteBattle_Request")]
	internal class Room_CompleteBattle_Request : global::ProtoBuf.IExtensible
	{
		internal Room_CompleteBattle_Request() {}
    
		/// <summary>
		/// No initializer, so it is null until assigned. A zero-length array is still a valid value
		/// for the field.
		/// </summary>
		private byte[] _room_data;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal byte[] room_data
		{
			get { return _room_data; }
			set { _room_data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Puts a required uint at tag 1 and the byte array at tag 2, whereas the request carries its
	/// bytes at tag 1. The request and broadcast therefore can't parse each other's payloads.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"Room_CompleteBattle_Broadcast")]
	internal class Room_CompleteBattle_Broadcast : global::ProtoBuf.IExtensible
	{
		internal Room_CompleteBattle_Broadcast() {}
    
		/// <summary>
		/// Required unsigned value, always written as a tag-1 varint.
		/// </summary>
		private uint _room_data_number;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal uint room_data_number
		{
			get { return _room_data_number; }
			set { _room_data_number = value; }
		}
		/// <summary>
		/// Required byte array at tag 2, carried opaque like the request's room_data.
		/// </summary>
		private byte[] _room_data;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"room_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal byte[] room_data
		{
			get { return _room_data; }
			set { _room_data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Element type of Room_GetFriendsStato_Response.friends. It has three required members and one
	/// optional string.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Friend")]
	internal class Friend : global::ProtoBuf.IExtensible
	{
		internal Friend() {}
    
		/// <summary>
		/// Required ulong, always written.
		/// </summary>
		private ulong _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal ulong player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		/// <summary>
		/// Required string with no initializer, so it stays null until assigned or parsed.
		/// </summary>
		private string _name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// Required uint, so 0 is written explicitly instead of being implied by absence.
		/// </summary>
		private uint _is_online;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal uint is_online
		{
			get { return _is_online; }
			set { _is_online = value; }
		}
		/// <summary>
		/// Defaults to string.Empty, matching DefaultValue(""). An empty room id is omitted, and a
		/// reader without tag 4 gets an empty string.
		/// </summary>
		private string _room_id = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		internal string room_id
		{
			get { return _room_id; }
			set { _room_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Contains only a repeated list of Friend messages. Each friend is written as its own tag-1
	/// entry in list order, and parsing appends them in that order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Room_GetFriendsStato_Response")]
	internal class Room_GetFriendsStato_Response : global::ProtoBuf.IExtensible
	{
		internal Room_GetFriendsStato_Response() {}
    
		/// <summary>
		/// Getter-only list. Callers add friends to it and cannot replace it, and an empty list
		/// serializes to an empty body.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Friend> _friends = new global::System.Collections.Generic.List<Friend>();
		[global::ProtoBuf.ProtoMember(1, Name=@"friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Friend> friends
		{
			get { return _friends; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Sends five required ints at tags 1 to 5, followed by four repeated lists at tags 6 to 9. The
	/// response below reuses tags 1 to 5 but shifts its lists to tags 8 to 11, so list tags differ
	/// between the two.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AppPlayer_UpdateInfo_Request")]
	internal class AppPlayer_UpdateInfo_Request : global::ProtoBuf.IExtensible
	{
		internal AppPlayer_UpdateInfo_Request() {}
    
		/// <summary>
		/// Required at tag 1, the same position command_id has in the response and in
		/// AppPlayer_UpdateCustomData_Request.
		/// </summary>
		private int _command_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"command_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int command_id
		{
			get { return _command_id; }
			set { _command_id = value; }
		}
		/// <summary>
		/// Required int, always written even when 0.
		/// </summary>
		private int _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Required int; negative scores would take a ten-byte varint.
		/// </summary>
		private int _score;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int score
		{
			get { return _score; }
			set { _score = value; }
		}
		/// <summary>
		/// Required int at tag 4, matching the response's tag 4.
		/// </summary>
		private int _win_times;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"win_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int win_times
		{
			get { return _win_times; }
			set { _win_times = value; }
		}
		/// <summary>
		/// Required int at tag 5, matching the response's tag 5.
		/// </summary>
		private int _lose_times;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lose_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int lose_times
		{
			get { return _lose_times; }
			set { _lose_times = value; }
		}
		/// <summary>
		/// Repeated list at tag 6. In the response, tag 6 is the uint number, so these bytes can't
		/// be read with the response class.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _being_updated_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(6, Name=@"being_updated_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> being_updated_data
		{
			get { return _being_updated_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 7, one entry per key in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _being_deleted_data = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(7, Name=@"being_deleted_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> being_deleted_data
		{
			get { return _being_deleted_data; }
		}
	
		/// <summary>
		/// Repeated list at tag 8; it stays empty when nothing is added.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _check_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(8, Name=@"check_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> check_data
		{
			get { return _check_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 9, the last tag this request declares.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(9, Name=@"check_data_not_exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> check_data_not_exist
		{
			get { return _check_data_not_exist; }
		}
	
		/// <summary>
		/// Stores any tags beyond those declared here, so they survive a read and re-write of the
		/// message.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Echoes the five required ints of the request at tags 1 to 5. It then adds two required uints
	/// at tags 6 and 7 and moves the four repeated lists to tags 8 to 11.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AppPlayer_UpdateInfo_Response")]
	internal class AppPlayer_UpdateInfo_Response : global::ProtoBuf.IExtensible
	{
		internal AppPlayer_UpdateInfo_Response() {}
    
		/// <summary>
		/// Required at tag 1, the same position as in the request.
		/// </summary>
		private int _command_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"command_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int command_id
		{
			get { return _command_id; }
			set { _command_id = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _score;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int score
		{
			get { return _score; }
			set { _score = value; }
		}
		private int _win_times;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"win_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int win_times
		{
			get { return _win_times; }
			set { _win_times = value; }
		}
		private int _lose_times;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lose_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int lose_times
		{
			get { return _lose_times; }
			set { _lose_times = value; }
		}
		/// <summary>
		/// Required uint at tag 6. It occupies the tag the request uses for being_updated_data.
		/// </summary>
		private uint _number;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal uint number
		{
			get { return _number; }
			set { _number = value; }
		}
		/// <summary>
		/// Required uint at tag 7, always written even when 0.
		/// </summary>
		private uint _custom_data_number;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal uint custom_data_number
		{
			get { return _custom_data_number; }
			set { _custom_data_number = value; }
		}
		/// <summary>
		/// Repeated list at tag 8, which is check_data's tag in the request.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _updated_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(8, Name=@"updated_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> updated_data
		{
			get { return _updated_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 9, which is check_data_not_exist's tag in the request.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _deleted_data = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(9, Name=@"deleted_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> deleted_data
		{
			get { return _deleted_data; }
		}
	
		/// <summary>
		/// Repeated list at tag 10, created empty and appended to by the parser.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _check_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(10, Name=@"check_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> check_data
		{
			get { return _check_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 11, the highest tag in this class.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(11, Name=@"check_data_not_exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> check_data_not_exist
		{
			get { return _check_data_not_exist; }
		}
	
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	  
	}
}

namespace PVPProtobuf
{
	/// <summary>
	/// Carries the same four list names as AppPlayer_UpdateInfo_Request, but at tags 2 to 5 after
	/// command_id and without the level, score or win and lose ints. The two requests are not
	/// wire-compatible.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AppPlayer_UpdateCustomData_Request")]
	internal class AppPlayer_UpdateCustomData_Request : global::ProtoBuf.IExtensible
	{
		internal AppPlayer_UpdateCustomData_Request() {}
    
		/// <summary>
		/// Required command_id at tag 1, written on every send.
		/// </summary>
		private int _command_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"command_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		internal int command_id
		{
			get { return _command_id; }
			set { _command_id = value; }
		}
		/// <summary>
		/// Repeated list at tag 2, appended into by the parser and left empty when absent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _being_updated_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(2, Name=@"being_updated_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> being_updated_data
		{
			get { return _being_updated_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 3, one tag-3 entry per key.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _being_deleted_data = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(3, Name=@"being_deleted_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> being_deleted_data
		{
			get { return _being_deleted_data; }
		}
	
		/// <summary>
		/// Repeated list at tag 4.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Pair> _check_data = new global::System.Collections.Generic.List<Pair>();
		[global::ProtoBuf.ProtoMember(4, Name=@"check_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<Pair> check_data
		{
			get { return _check_data; }
		}
	
		/// <summary>
		/// Repeated strings at tag 5.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(5, Name=@"check_data_not_exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		internal global::System.Collections.Generic.List<string> check_data_not_exist
		{
			get { return _check_data_not_exist; }
		}
	
		/// <summary>
		/// Lazily created store for any undeclared tags, reached through the IExtensible method
		/// below.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
