/*
 * Declares the protobuf-net message contracts for token checks, connection notices, player records
 * and lobby listings. The records nest inside the messages: Socket_CheckToken_Response holds
 * AppPlayerInfo, LobbyInfo and RoomInfo objects, AppPlayerInfo holds a list of Pair entries, and
 * the lobby responses hold lists of LobbyInfo or LobbyOnlineNumber. Every class implements
 * IExtensible, so fields with tags it does not know are kept rather than dropped. Members marked
 * IsRequired are written even when they hold zero, while optional members with a DefaultValue are
 * skipped when they equal it.
 */
using System;

namespace PVPProtobuf
{
	/// <summary>
	/// Four required scalar fields plus a repeated id list. The receiver reads members by field
	/// number, so the numbers 1 to 5 must not change.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Socket_CheckToken_Request")]
  	[global::System.Serializable]
  	internal class Socket_CheckToken_Request : global::ProtoBuf.IExtensible
  	{
    	internal Socket_CheckToken_Request() {}
    
    	/// <summary>
    	/// IsRequired with no DefaultValue means the token is always emitted when set. Unlike the
    	/// optional strings elsewhere, _token starts as null, not "".
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string token
    	{
      		get { return _token; }
      		set { _token = value; }
    	}
    	private string _token;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"proto_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int proto_version
    	{
      		get { return _proto_version; }
      		set { _proto_version = value; }
    	}
    	private int _proto_version;
    	/// <summary>
    	/// Both counts are unsigned varints, the same type as AppPlayerInfo.number and
    	/// custom_data_number. A value of 0 is still written because the fields are required.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"app_player_info_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal uint app_player_info_number
    	{
      		get { return _app_player_info_number; }
      		set { _app_player_info_number = value; }
    	}
    	private uint _app_player_info_number;
    	[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"app_player_info_custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal uint app_player_info_custom_data_number
    	{
      		get { return _app_player_info_custom_data_number; }
      		set { _app_player_info_custom_data_number = value; }
    	}
    	private uint _app_player_info_custom_data_number;
    	/// <summary>
    	/// The list is created once and exposed only through a getter. protobuf-net fills it by
    	/// adding to it during deserialization, and callers add ids to it rather than replacing it.
    	/// Without IsPacked, each id gets its own field-5 tag; an empty list writes nothing.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<ulong> _app_member_player_ids = new global::System.Collections.Generic.List<ulong>();
    	[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"app_member_player_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal global::System.Collections.Generic.List<ulong> app_member_player_ids
    	{
      		get { return _app_member_player_ids; }
    	}
    	/// <summary>
    	/// Starts null and is created by protobuf-net only when a field with an unknown tag is read
    	/// or an extension is requested with createIfMissing true.
    	/// </summary>
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Every member is optional, so any combination of player, lobby and room data may arrive.
	/// Readers must null-check the three object fields before use.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Socket_CheckToken_Response")]
  	[global::System.Serializable]
  	internal class Socket_CheckToken_Response : global::ProtoBuf.IExtensible
  	{
    	internal Socket_CheckToken_Response() {}
    
    	/// <summary>
    	/// DefaultValue(null) matches the initial value, so an absent player_info stays null after
    	/// deserialization instead of becoming an empty AppPlayerInfo.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"player_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue(null)]
    	internal AppPlayerInfo player_info
    	{
      		get { return _player_info; }
      		set { _player_info = value; }
    	}
    	private AppPlayerInfo _player_info = null;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"lobby_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue(null)]
    	internal LobbyInfo lobby_info
    	{
      		get { return _lobby_info; }
      		set { _lobby_info = value; }
    	}
    	private LobbyInfo _lobby_info = null;
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"room_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue(null)]
    	internal RoomInfo room_info
    	{
      		get { return _room_info; }
      		set { _room_info = value; }
    	}
    	private RoomInfo _room_info = null;
    	/// <summary>
    	/// Repeated nested messages, each written under field 4 as its own length-delimited entry;
    	/// the list stays empty, never null, when none are sent.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<AppPlayerInfo> _app_player_infos = new global::System.Collections.Generic.List<AppPlayerInfo>();
    	[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"app_player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal global::System.Collections.Generic.List<AppPlayerInfo> app_player_infos
    	{
      		get { return _app_player_infos; }
    	}

    	/// <summary>
    	/// False is the default and is not written, so a sender that omits field 5 and one that
    	/// sends false look the same here.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"is_matching", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue(default(bool))]
    	internal bool is_matching
    	{
      		get { return _is_matching; }
      		set { _is_matching = value; }
    	}
    	private bool _is_matching;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// A single required field, so the serialized message always carries retry_times, even when it
	/// is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Socket_StartConnect_Notice")]
  	[global::System.Serializable]
  	internal class Socket_StartConnect_Notice : global::ProtoBuf.IExtensible
  	{
    	internal Socket_StartConnect_Notice() {}
    
    	/// <summary>
    	/// Signed int as a two's complement varint; a negative count would take ten bytes.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"retry_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int retry_times
    	{
      		get { return _retry_times; }
      		set { _retry_times = value; }
    	}

    	private int _retry_times;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Fields 1 to 9 are required scalars and strings. Fields 11 and 12 are optional, so a message
	/// that lacks them still parses, with country_code "" and app_login_type 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AppPlayerInfo")]
  	[global::System.Serializable]
  	internal class AppPlayerInfo : global::ProtoBuf.IExtensible
  	{
    	internal AppPlayerInfo() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal ulong player_id
    	{
      		get { return _player_id; }
      		set { _player_id = value; }
    	}
    	private ulong _player_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string name
    	{
      		get { return _name; }
      		set { _name = value; }
    	}
    	private string _name;
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string avatar
    	{
      		get { return _avatar; }
      		set { _avatar = value; }
    	}
    	private string _avatar;
    	/// <summary>
    	/// level, score, win_times and lose_times are signed ints written as two's complement
    	/// varints, so any negative value costs ten bytes.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int level
    	{
      		get { return _level; }
      		set { _level = value; }
    	}
    	private int _level;
    	[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int score
    	{
      		get { return _score; }
      		set { _score = value; }
    	}
    	private int _score;
    	[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name=@"win_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int win_times
    	{
      		get { return _win_times; }
      		set { _win_times = value; }
    	}
    	private int _win_times;
    	[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name=@"lose_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int lose_times
    	{
      		get { return _lose_times; }
      		set { _lose_times = value; }
    	}
    	private int _lose_times;
    	[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal uint number
    	{
      		get { return _number; }
      		set { _number = value; }
    	}
    	private uint _number;
    	[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, Name=@"custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal uint custom_data_number
    	{
      		get { return _custom_data_number; }
      		set { _custom_data_number = value; }
    	}
    	private uint _custom_data_number;
    	/// <summary>
    	/// Key/value entries, each a Pair message under field 10. Entries with the same key are
    	/// both kept, in wire order, because the list does no merging.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<Pair> _custom_data = new global::System.Collections.Generic.List<Pair>();
    	[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"custom_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal global::System.Collections.Generic.List<Pair> custom_data
    	{
      		get { return _custom_data; }
    	}

    	/// <summary>
    	/// Optional with default "", so an empty country_code is not written and an absent one
    	/// reads as "".
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"country_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue("")]
    	internal string country_code
    	{
      		get { return _country_code; }
      		set { _country_code = value; }
    	}

    	private string _country_code = "";
    	/// <summary>
    	/// Unsigned and optional; 0 is the default and is left off the wire.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"app_login_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	[global::System.ComponentModel.DefaultValue(default(uint))]
    	internal uint app_login_type
    	{
      		get { return _app_login_type; }
      		set { _app_login_type = value; }
    	}

    	private uint _app_login_type;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Fields 1 to 4 match AppPlayerInfo's in number and type. An AppPlayerInfo payload read as
	/// PlayerMiniInfo therefore fills these four, and fields 5 to 12 go to the extension object.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"PlayerMiniInfo")]
  	[global::System.Serializable]
  	internal class PlayerMiniInfo : global::ProtoBuf.IExtensible
  	{
    	internal PlayerMiniInfo() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal ulong player_id
    	{
      		get { return _player_id; }
      		set { _player_id = value; }
    	}
    	private ulong _player_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string name
    	{
      		get { return _name; }
      		set { _name = value; }
    	}
    	private string _name;
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string avatar
    	{
      		get { return _avatar; }
      		set { _avatar = value; }
    	}
    	private string _avatar;
    	[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int level
    	{
      		get { return _level; }
      		set { _level = value; }
    	}
    	private int _level;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// A lobby id and name, both required. Lobby_EnterLobby_Response and the first two fields of
	/// LobbyOnlineNumber use the same numbers and types.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"LobbyInfo")]
  	[global::System.Serializable]
  	internal class LobbyInfo : global::ProtoBuf.IExtensible
  	{
    	internal LobbyInfo() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int lobby_id
    	{
      		get { return _lobby_id; }
      		set { _lobby_id = value; }
    	}
    	private int _lobby_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string name
    	{
      		get { return _name; }
      		set { _name = value; }
    	}
    	private string _name;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// ext is the only field and is required, so the request serializes at least its field-1 tag
	/// even when ext is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Lobby_GetLobbyList_Request")]
  	[global::System.Serializable]
  	internal class Lobby_GetLobbyList_Request : global::ProtoBuf.IExtensible
  	{
    	internal Lobby_GetLobbyList_Request() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ext", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int ext
    	{
      		get { return _ext; }
      		set { _ext = value; }
    	}
    	private int _ext;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// The single repeated field may be empty; an empty list writes no bytes at all.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Lobby_GetLobbyList_Response")]
  	[global::System.Serializable]
  	internal class Lobby_GetLobbyList_Response : global::ProtoBuf.IExtensible
  	{
    	internal Lobby_GetLobbyList_Response() {}
    
    	private readonly global::System.Collections.Generic.List<LobbyInfo> _lobby_list = new global::System.Collections.Generic.List<LobbyInfo>();
    	[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"lobby_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal global::System.Collections.Generic.List<LobbyInfo> lobby_list
    	{
      		get { return _lobby_list; }
    	}

    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Both fields are required signed ints, so lobby_id and room_offset are sent even when 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Lobby_EnterLobby_Request")]
  	[global::System.Serializable]
  	internal class Lobby_EnterLobby_Request : global::ProtoBuf.IExtensible
  	{
    	internal Lobby_EnterLobby_Request() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int lobby_id
    	{
      		get { return _lobby_id; }
      		set { _lobby_id = value; }
    	}
    	private int _lobby_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"room_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int room_offset
    	{
      		get { return _room_offset; }
      		set { _room_offset = value; }
    	}
    	private int _room_offset;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Same field numbers and types as LobbyInfo, so the bytes of either class deserialize into the
	/// other.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Lobby_EnterLobby_Response")]
  	[global::System.Serializable]
  	internal class Lobby_EnterLobby_Response : global::ProtoBuf.IExtensible
  	{
    	internal Lobby_EnterLobby_Response() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int lobby_id
    	{
      		get { return _lobby_id; }
      		set { _lobby_id = value; }
    	}
    	private int _lobby_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string name
    	{
      		get { return _name; }
      		set { _name = value; }
    	}
    	private string _name;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// Extends the LobbyInfo layout with a required count in field 3; a LobbyInfo payload read as
	/// this class leaves number at 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"LobbyOnlineNumber")]
  	[global::System.Serializable]
  	internal class LobbyOnlineNumber : global::ProtoBuf.IExtensible
  	{
    	internal LobbyOnlineNumber() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"lobby_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int lobby_id
    	{
      		get { return _lobby_id; }
      		set { _lobby_id = value; }
    	}
    	private int _lobby_id;
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string name
    	{
      		get { return _name; }
      		set { _name = value; }
    	}
    	private string _name;
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	internal int number
    	{
      		get { return _number; }
      		set { _number = value; }
    	}
    	private int _number;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}
	
	/// <summary>
	/// One LobbyOnlineNumber per list entry, appended in wire order during deserialization.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Lobby_GetOnlineNumber_Response")]
  	[global::System.Serializable]
  	internal class Lobby_GetOnlineNumber_Response : global::ProtoBuf.IExtensible
  	{
    	internal Lobby_GetOnlineNumber_Response() {}
    
    	private readonly global::System.Collections.Generic.List<LobbyOnlineNumber> _lobbies = new global::System.Collections.Generic.List<LobbyOnlineNumber>();
    	[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"lobbies", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal global::System.Collections.Generic.List<LobbyOnlineNumber> lobbies
    	{
      		get { return _lobbies; }
    	}

    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

	/// <summary>
	/// A string key with raw bytes. Both fields are required, so a Pair with an empty key or a
	/// zero-length value is still written.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Pair")]
  	[global::System.Serializable]
  	internal class Pair : global::ProtoBuf.IExtensible
  	{
    	internal Pair() {}
    
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal string key
    	{
      		get { return _key; }
      		set { _key = value; }
    	}
    	private string _key;
    	/// <summary>
    	/// byte[] with DataFormat.Default is written as a length-delimited field, so any binary
    	/// content passes through unchanged.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	internal byte[] value
    	{
      		get { return _value; }
      		set { _value = value; }
    	}
    	private byte[] _value;
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}
}
