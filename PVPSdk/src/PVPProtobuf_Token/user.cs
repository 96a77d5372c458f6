/*
 * Defines the protocol-buffer message contracts that protobuf-net uses to encode and decode login,
 * leaderboard and social exchanges, and each class is a plain property bag with no logic of its
 * own. Requests and responses pair up by name, and several responses nest other contracts. The
 * leaderboard request and response each carry a Leaderboard_Meta, the leaderboard response repeats
 * Leaderboard_Memberinfo, and the friend and stranger responses repeat Social_Friend,
 * Social_Facebook_Invitable_Friend and Social_Stranger. Only the field numbers in the ProtoMember
 * attributes reach the wire, so those numbers, not the property names, must match the peer. Every
 * class keeps unrecognised fields in an extension object, so they survive a decode followed by a
 * re-encode.
 */
namespace PVPProtobuf_Token {
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Request body for the auto-login exchange. All six members are marked IsRequired, so
  /// protobuf-net writes every one of them on each serialization, even when a string is empty or a
  /// number is zero. Field numbers 1 to 6 must stay as they are, because renaming a property leaves
  /// the wire untouched but renumbering breaks decoding on the other side.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"User_AutoLogin_Request")]
  internal class User_AutoLogin_Request: ProtoBuf.IExtensible {
    internal User_AutoLogin_Request() {}
    private string _app_key;
    /// <summary>
    /// Strings use the Default format, which is length-delimited UTF-8. Field 1 therefore starts
    /// with key byte 0x0A ((1 &lt;&lt; 3) | 2), then the byte length, then the text, so an app_key
    /// of "" still costs the two bytes 0x0A 0x00.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"app_key", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string app_key {
      get { return _app_key; }
      set { _app_key = value; }
    }
    private int _app_login_type;
    /// <summary>
    /// TwosComplement writes a plain varint rather than ZigZag. Small non-negative values take one
    /// byte, but any negative value such as -1 is sign-extended to 64 bits and always costs ten
    /// bytes.
    /// </summary>
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"app_login_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int app_login_type {
      get { return _app_login_type; }
      set { _app_login_type = value; }
    }
    private string _unique_identifier;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"unique_identifier", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string unique_identifier {
      get { return _unique_identifier; }
      set { _unique_identifier = value; }
    }
    private string _app_guest_access_token;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"app_guest_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string app_guest_access_token {
      get { return _app_guest_access_token; }
      set { _app_guest_access_token = value; }
    }
    private string _app_facebook_access_token;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"app_facebook_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string app_facebook_access_token {
      get { return _app_facebook_access_token; }
      set { _app_facebook_access_token = value; }
    }
    private ulong _app_player_id;
    /// <summary>
    /// An unsigned 64-bit varint. Because the field is required, a player id of 0 is still sent as
    /// the two bytes 0x30 0x00, where 0x30 is (6 &lt;&lt; 3) | 0.
    /// </summary>
    [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"app_player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong app_player_id {
      get { return _app_player_id; }
      set { _app_player_id = value; }
    }
    /// <summary>
    /// Stays null until protobuf-net asks for it. When a decode meets field numbers this contract
    /// does not declare, the serializer parks them here and writes them back out on the next
    /// serialize, so unknown data round-trips instead of being dropped.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation that delegates to Extensible.GetExtensionObject through
    /// the ref field. With createIfMissing true it allocates and stores the extension object on
    /// first use. With false it returns whatever is already stored, which may be null.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Reply to the auto-login request. Fields 1 to 9 are required and are always written.
  /// server_time is the one optional member, and it is skipped when it equals its default.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"User_AutoLogin_Response")]
  internal class User_AutoLogin_Response: ProtoBuf.IExtensible {
    internal User_AutoLogin_Response() {}
    private ulong _player_id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private string _token;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"token", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string token {
      get { return _token; }
      set { _token = value; }
    }
    private int _login_type;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"login_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int login_type {
      get { return _login_type; }
      set { _login_type = value; }
    }
    private string _ip;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ip", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string ip {
      get { return _ip; }
      set { _ip = value; }
    }
    private int _port;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int port {
      get { return _port; }
      set { _port = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"avatar", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private string _country_code;
    [ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string country_code {
      get { return _country_code; }
      set { _country_code = value; }
    }
    private string _secret_key;
    [ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"secret_key", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string secret_key {
      get { return _secret_key; }
      set { _secret_key = value; }
    }
    /// <summary>
    /// Optional with a default of 0, so protobuf-net omits it when the value is 0. On decode a
    /// missing field leaves the initializer value 0, which means a time of exactly 0 cannot be told
    /// apart from one that was never sent.
    /// </summary>
    private double _server_time = default(double);
    [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"server_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(double))]
    internal double server_time {
      get { return _server_time; }
      set { _server_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Request body for the login-or-register exchange. Fields 1 to 4 are required and always
  /// written. Fields 5 to 10 are optional, and each is omitted when it still holds its declared
  /// default, so a request using only one credential kind sends only the fields that were actually
  /// filled in.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"User_LoginOrRegister_Request")]
  internal class User_LoginOrRegister_Request: ProtoBuf.IExtensible {
    internal User_LoginOrRegister_Request() {}
    private string _app_key;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"app_key", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string app_key {
      get { return _app_key; }
      set { _app_key = value; }
    }
    private int _proto_version;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"proto_version", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int proto_version {
      get { return _proto_version; }
      set { _proto_version = value; }
    }
    private int _device_type;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"device_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int device_type {
      get { return _device_type; }
      set { _device_type = value; }
    }
    private int _login_type;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"login_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int login_type {
      get { return _login_type; }
      set { _login_type = value; }
    }
    /// <summary>
    /// The field initializer and the DefaultValue attribute must agree. protobuf-net skips writing
    /// any value equal to the DefaultValue, and on decode a missing field leaves the initializer in
    /// place. For example, account = "" is not sent, and the receiver's instance then reads ""
    /// rather than null. Changing only one of the two would make an absent field decode to a
    /// different value than the one that was held back.
    /// </summary>
    private string _account = "";
    [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"account", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string account {
      get { return _account; }
      set { _account = value; }
    }
    private string _password = "";
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"password", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string password {
      get { return _password; }
      set { _password = value; }
    }
    private string _unique_identifier = "";
    [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"unique_identifier", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string unique_identifier {
      get { return _unique_identifier; }
      set { _unique_identifier = value; }
    }
    private string _app_facebook_access_token = "";
    [ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"app_facebook_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string app_facebook_access_token {
      get { return _app_facebook_access_token; }
      set { _app_facebook_access_token = value; }
    }
    private string _app_guest_access_token = "";
    [ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"app_guest_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string app_guest_access_token {
      get { return _app_guest_access_token; }
      set { _app_guest_access_token = value; }
    }
    /// <summary>
    /// A long with default 0. Zero is not written at all, a positive value is a short varint, and
    /// under TwosComplement a negative value takes ten bytes.
    /// </summary>
    private long _facebook_access_token_expires = default(long);
    [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"facebook_access_token_expires", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    internal long facebook_access_token_expires {
      get { return _facebook_access_token_expires; }
      set { _facebook_access_token_expires = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Reply to the login-or-register request. It mirrors the auto-login reply in fields 1 to 9, adds
  /// a required field 10 and a repeated field 11, and moves the optional server_time to field 12.
  /// Its field numbers therefore differ from User_AutoLogin_Response from field 10 onward, and the
  /// two contracts cannot be decoded as each other past that point.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"User_LoginOrRegister_Response")]
  internal class User_LoginOrRegister_Response: ProtoBuf.IExtensible {
    internal User_LoginOrRegister_Response() {}
    private ulong _player_id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private string _token;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"token", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string token {
      get { return _token; }
      set { _token = value; }
    }
    private int _login_type;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"login_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int login_type {
      get { return _login_type; }
      set { _login_type = value; }
    }
    private string _ip;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ip", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string ip {
      get { return _ip; }
      set { _ip = value; }
    }
    private int _port;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int port {
      get { return _port; }
      set { _port = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"avatar", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private string _country_code;
    [ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string country_code {
      get { return _country_code; }
      set { _country_code = value; }
    }
    private string _secret_key;
    [ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"secret_key", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string secret_key {
      get { return _secret_key; }
      set { _secret_key = value; }
    }
    private string _app_guest_access_token;
    [ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"app_guest_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string app_guest_access_token {
      get { return _app_guest_access_token; }
      set { _app_guest_access_token = value; }
    }
    /// <summary>
    /// A repeated string list held in a readonly field behind a get-only property. protobuf-net
    /// fills it by adding to the existing list, so decoding into an instance that already has
    /// entries appends rather than replaces. Each element is written as its own field-11 entry in
    /// list order, and an empty list writes nothing.
    /// </summary>
    private readonly List<string> _clear_keys = new List<string>();
    [ProtoBuf.ProtoMember(11, Name=@"clear_keys", DataFormat = ProtoBuf.DataFormat.Default)]
    internal List<string> clear_keys {
      get { return _clear_keys; }
    }
    /// <summary>
    /// Same rule as server_time in the auto-login reply: a value of 0 is omitted, and a missing
    /// field decodes as 0.
    /// </summary>
    private double _server_time = default(double);
    [ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"server_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(double))]
    internal double server_time {
      get { return _server_time; }
      set { _server_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// One row of a leaderboard listing, repeated inside Leaderboard_GetList_Response.member_infos.
  /// Fields 1 to 9 are always written, and field 10 is written only when it is non-empty.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Leaderboard_Memberinfo")]
  internal class Leaderboard_Memberinfo: ProtoBuf.IExtensible {
    internal Leaderboard_Memberinfo() {}
    private ulong _player_id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"avatar", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// Signed 32-bit value written as a plain varint, so a negative score takes ten bytes.
    /// </summary>
    private int _score;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int score {
      get { return _score; }
      set { _score = value; }
    }
    private string _country_code;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string country_code {
      get { return _country_code; }
      set { _country_code = value; }
    }
    private int _level;
    [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _win_times;
    [ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"win_times", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int win_times {
      get { return _win_times; }
      set { _win_times = value; }
    }
    private int _lose_times;
    [ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"lose_times", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int lose_times {
      get { return _lose_times; }
      set { _lose_times = value; }
    }
    /// <summary>
    /// Unsigned varint. For example, 300 splits into the low seven bits 0x2C plus a continuation
    /// flag, giving 0xAC, followed by 300 &gt;&gt; 7 = 2, so it is encoded as 0xAC 0x02 after key
    /// 0x48.
    /// </summary>
    private uint _order;
    [ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"order", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal uint order {
      get { return _order; }
      set { _order = value; }
    }
    /// <summary>
    /// Optional with default "". An empty token is never written, and an absent one decodes to ""
    /// rather than null.
    /// </summary>
    private string _player_info_access_token = "";
    [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"player_info_access_token", DataFormat = ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    internal string player_info_access_token {
      get { return _player_info_access_token; }
      set { _player_info_access_token = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Small descriptor embedded, under field 1, in both the leaderboard list request and its
  /// response. All three members are required. The two int members are plain varints.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Leaderboard_Meta")]
  internal class Leaderboard_Meta: ProtoBuf.IExtensible {
    internal Leaderboard_Meta() {}
    private string _id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string id {
      get { return _id; }
      set { _id = value; }
    }
    private int _spatial_dimension;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spatial_dimension", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int spatial_dimension {
      get { return _spatial_dimension; }
      set { _spatial_dimension = value; }
    }
    private int _time_dimension;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time_dimension", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int time_dimension {
      get { return _time_dimension; }
      set { _time_dimension = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Request for a slice of a leaderboard. Only meta is required. offset and length are skipped
  /// when they are 0, so a request that leaves both unset encodes only the nested meta.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Leaderboard_GetList_Request")]
  internal class Leaderboard_GetList_Request: ProtoBuf.IExtensible {
    internal Leaderboard_GetList_Request() {}
    private Leaderboard_Meta _meta;
    /// <summary>
    /// A nested message encoded as a length-delimited field: key 0x0A, then the byte length of the
    /// encoded Leaderboard_Meta, then those bytes.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"meta", DataFormat = ProtoBuf.DataFormat.Default)]
    internal Leaderboard_Meta meta {
      get { return _meta; }
      set { _meta = value; }
    }
    /// <summary>
    /// Default 0 and optional, so offset 0 goes on the wire as no field at all. The receiver sees
    /// the same bytes for "0" and for "not set".
    /// </summary>
    private int _offset = default(int);
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"offset", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int offset {
      get { return _offset; }
      set { _offset = value; }
    }
    private int _length = default(int);
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"length", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int length {
      get { return _length; }
      set { _length = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Reply to the leaderboard list request. It echoes a Leaderboard_Meta, carries the rows as a
  /// repeated nested message, and adds optional integers that are each omitted when they hold their
  /// defaults.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Leaderboard_GetList_Response")]
  internal class Leaderboard_GetList_Response: ProtoBuf.IExtensible {
    internal Leaderboard_GetList_Response() {}
    private Leaderboard_Meta _meta;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"meta", DataFormat = ProtoBuf.DataFormat.Default)]
    internal Leaderboard_Meta meta {
      get { return _meta; }
      set { _meta = value; }
    }
    /// <summary>
    /// Each row is a separate field-2 entry with key 0x12 and a length prefix, decoded in wire
    /// order and appended to this readonly list.
    /// </summary>
    private readonly List<Leaderboard_Memberinfo> _member_infos = new List<Leaderboard_Memberinfo>();
    [ProtoBuf.ProtoMember(2, Name=@"member_infos", DataFormat = ProtoBuf.DataFormat.Default)]
    internal List<Leaderboard_Memberinfo> member_infos {
      get { return _member_infos; }
    }
    private int _remaining_time = default(int);
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remaining_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int remaining_time {
      get { return _remaining_time; }
      set { _remaining_time = value; }
    }
    private int _offset = default(int);
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"offset", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int offset {
      get { return _offset; }
      set { _offset = value; }
    }
    private int _next_offset = default(int);
    [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"next_offset", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int next_offset {
      get { return _next_offset; }
      set { _next_offset = value; }
    }
    /// <summary>
    /// The default here is -1 rather than 0, and the initializer and DefaultValue agree. For
    /// example, league_id = -1 is not written and an absent field decodes back to -1. A value of 0
    /// differs from the default, so it is written as 0x30 0x00, and 5 becomes 0x30 0x05.
    /// </summary>
    private int _league_id = -1;
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"league_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue((int)-1)]
    internal int league_id {
      get { return _league_id; }
      set { _league_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// One entry of the friend list returned in Social_GetFriendList_Response.friends. All five
  /// members are required and always written.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_Friend")]
  internal class Social_Friend: ProtoBuf.IExtensible {
    internal Social_Friend() {}
    private ulong _player_id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private string _facebook_uid;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"facebook_uid", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string facebook_uid {
      get { return _facebook_uid; }
      set { _facebook_uid = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"avatar", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// Plain int varint, always sent because it is required, even when it is 0.
    /// </summary>
    private int _source_from;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"source_from", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal int source_from {
      get { return _source_from; }
      set { _source_from = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// One entry of the second list in Social_GetFriendList_Response. It holds only two required
  /// strings and has no player id field.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_Facebook_Invitable_Friend")]
  internal class Social_Facebook_Invitable_Friend: ProtoBuf.IExtensible {
    internal Social_Facebook_Invitable_Friend() {}
    private string _facebook_uid;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"facebook_uid", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string facebook_uid {
      get { return _facebook_uid; }
      set { _facebook_uid = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Friend-list request with a single optional int. When ext is 0 and no extension data is held,
  /// serialization writes zero bytes, so the encoded request is an empty payload.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_GetFriendList_Request")]
  internal class Social_GetFriendList_Request: ProtoBuf.IExtensible {
    internal Social_GetFriendList_Request() {}
    private int _ext = default(int);
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ext", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    internal int ext {
      get { return _ext; }
      set { _ext = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Friend-list reply with two independent repeated lists, under fields 1 and 2. Either list can
  /// be empty, in which case nothing is written for it. Decoding appends to the readonly lists in
  /// wire order.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_GetFriendList_Response")]
  internal class Social_GetFriendList_Response: ProtoBuf.IExtensible {
    internal Social_GetFriendList_Response() {}
    private readonly List<Social_Friend> _friends = new List<Social_Friend>();
    [ProtoBuf.ProtoMember(1, Name=@"friends", DataFormat = ProtoBuf.DataFormat.Default)]
    internal List<Social_Friend> friends {
      get { return _friends; }
    }
    private readonly List<Social_Facebook_Invitable_Friend> _facebook_invitable_friends = new List<Social_Facebook_Invitable_Friend>();
    [ProtoBuf.ProtoMember(2, Name=@"facebook_invitable_friends", DataFormat = ProtoBuf.DataFormat.Default)]
    internal List<Social_Facebook_Invitable_Friend> facebook_invitable_friends {
      get { return _facebook_invitable_friends; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// One search hit returned in Social_SearchStranger_Response.strangers. It holds three required
  /// members that are always written.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_Stranger")]
  internal class Social_Stranger: ProtoBuf.IExtensible {
    internal Social_Stranger() {}
    private ulong _player_id;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private string _name;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"avatar", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Search request holding one required string. An empty search_str is still sent, as key 0x0A
  /// followed by length 0x00.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_SearchStranger_Request")]
  internal class Social_SearchStranger_Request: ProtoBuf.IExtensible {
    internal Social_SearchStranger_Request() {}
    private string _search_str;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"search_str", DataFormat = ProtoBuf.DataFormat.Default)]
    internal string search_str {
      get { return _search_str; }
      set { _search_str = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Search reply whose only field is the repeated strangers list. A reply with no matches encodes
  /// to an empty payload and decodes to an empty, non-null list, because the list is created in the
  /// field initializer.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"Social_SearchStranger_Response")]
  internal class Social_SearchStranger_Response: ProtoBuf.IExtensible {
    internal Social_SearchStranger_Response() {}
    private readonly List<Social_Stranger> _strangers = new List<Social_Stranger>();
    [ProtoBuf.ProtoMember(1, Name=@"strangers", DataFormat = ProtoBuf.DataFormat.Default)]
    internal List<Social_Stranger> strangers {
      get { return _strangers; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
