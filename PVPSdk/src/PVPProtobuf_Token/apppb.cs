/*
 * protobuf-net message contracts for a player profile and its key/value custom data, a profile
 * lookup request and response, and a Google Play purchase check request and response. Each class
 * maps its fields to fixed wire tags through ProtoMember attributes. The lookup response nests an
 * AppPlayerInfo, which in turn holds a list of Pair entries. Every class implements IExtensible
 * and keeps unrecognized fields in its own extension object, so those fields survive a decode
 * followed by a re-encode.
 */
namespace PVPProtobuf_Token
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Pair")]
  internal partial class Pair : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Key of one custom-data entry: field 1, length-delimited on the wire, so its tag byte is (1
    /// &lt;&lt; 3) | 2 = 0x0A.
    /// </summary>
    private string _key;
    /// <summary>
    /// Held as raw bytes, so this contract puts no structure on the value; the reader of the key
    /// decides how to interpret it.
    /// </summary>
    private byte[] _value;
    /// <summary>
    /// Store for fields the contract does not declare; it stays null until GetExtensionObject is
    /// called with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// A parameterless constructor lets the serializer create an instance before it assigns the
    /// fields.
    /// </summary>
    internal Pair() {}
    
    /// <summary>
    /// IsRequired makes protobuf-net write the field even when it holds its default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string key
    {
      get { return _key; }
      set { _key = value; }
    }

    /// <summary>
    /// Byte arrays use a length prefix followed by the bytes; a 3-byte value is written as tag
    /// 0x12, length 0x03, then the three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal byte[] value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// Returns the extension store and creates it only when createIfMissing is true; passing by ref
    /// lets the helper assign the new store back to extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AppPlayerInfo")]
  internal partial class AppPlayerInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// TwosComplement on a ulong writes the raw value as a varint, so id 300 encodes as 0xAC 0x02.
    /// </summary>
    private ulong _player_id;
    private string _name;
    private string _avatar;
    private int _level;
    private int _score;
    private int _win_times;
    private int _lose_times;
    private uint _number;
    /// <summary>
    /// Stored as a separate field; nothing in this class derives it from custom_data.Count, so the
    /// two values are independent.
    /// </summary>
    private uint _custom_data_number;
    /// <summary>
    /// The list is created once and never replaced, which is why the property has no setter:
    /// protobuf-net fills it by adding decoded Pair entries, and decoding into an instance that
    /// already holds entries appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Pair> _custom_data = new global::System.Collections.Generic.List<Pair>();
    private string _country_code;
    private uint _app_login_type;
    private global::ProtoBuf.IExtension extensionObject;
    internal AppPlayerInfo() {}

    /// <summary>
    /// Tags 1 through 12 are fixed on the wire, and renumbering any of them breaks compatibility
    /// with messages already encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal ulong player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// Signed ints under TwosComplement are not zigzag-encoded: level 5 is the single byte 0x05
    /// after tag 0x20, but a negative level takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal int score
    {
      get { return _score; }
      set { _score = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"win_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal int win_times
    {
      get { return _win_times; }
      set { _win_times = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"lose_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal int lose_times
    {
      get { return _lose_times; }
      set { _lose_times = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal uint number
    {
      get { return _number; }
      set { _number = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"custom_data_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal uint custom_data_number
    {
      get { return _custom_data_number; }
      set { _custom_data_number = value; }
    }
    /// <summary>
    /// A repeated field without IsRequired: an empty list writes nothing, and each Pair is written
    /// as its own length-delimited entry with tag byte 0x52.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"custom_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal global::System.Collections.Generic.List<Pair> custom_data
    {
      get { return _custom_data; }
    }
  
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"country_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string country_code
    {
      get { return _country_code; }
      set { _country_code = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"app_login_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal uint app_login_type
    {
      get { return _app_login_type; }
      set { _app_login_type = value; }
    }

    /// <summary>
    /// This is the same lazily created extension store as in Pair; every contract in this file
    /// repeats the member.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Social_GetAppInfo_Request")]
  internal partial class Social_GetAppInfo_Request : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// This token string is the request's only field, and it is always written.
    /// </summary>
    private string _player_info_access_token;
    private global::ProtoBuf.IExtension extensionObject;
    internal Social_GetAppInfo_Request() {}
      
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_info_access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string player_info_access_token
    {
      get { return _player_info_access_token; }
      set { _player_info_access_token = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Social_GetAppInfo_Response")]
  internal partial class Social_GetAppInfo_Response : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The reply holds a single AppPlayerInfo, written as a nested length-delimited message under
    /// tag byte 0x0A.
    /// </summary>
    private AppPlayerInfo _app_player_infos;
    private global::ProtoBuf.IExtension extensionObject;
    internal Social_GetAppInfo_Response() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"app_player_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal AppPlayerInfo app_player_infos
    {
      get { return _app_player_infos; }
      set { _app_player_infos = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Payment_CheckGooglePlayBilling_Request")]
  internal partial class Payment_CheckGooglePlayBilling_Request : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The request carries three required strings (an app key, the purchase data and its
    /// signature), and this class passes them on unchanged.
    /// </summary>
    private string _app_key;
    private string _inapp_purchase_data;
    private string _inapp_data_signature;
    private global::ProtoBuf.IExtension extensionObject;
    internal Payment_CheckGooglePlayBilling_Request() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"app_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string app_key
    {
      get { return _app_key; }
      set { _app_key = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"inapp_purchase_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string inapp_purchase_data
    {
      get { return _inapp_purchase_data; }
      set { _inapp_purchase_data = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"inapp_data_signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string inapp_data_signature
    {
      get { return _inapp_data_signature; }
      set { _inapp_data_signature = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Payment_CheckGooglePlayBilling_Response")]
  internal partial class Payment_CheckGooglePlayBilling_Response : global::ProtoBuf.IExtensible
  {
    
    private string _inapp_purchase_data;
    /// <summary>
    /// The verification outcome is an unsigned varint rather than a bool, and this contract defines
    /// no mapping from its values to a result.
    /// </summary>
    private uint _is_verified;
    private global::ProtoBuf.IExtension extensionObject;
    internal Payment_CheckGooglePlayBilling_Response() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"inapp_purchase_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    internal string inapp_purchase_data
    {
      get { return _inapp_purchase_data; }
      set { _inapp_purchase_data = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_verified", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    internal uint is_verified
    {
      get { return _is_verified; }
      set { _is_verified = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }

}
