/*
 * Defines a protobuf-net message with eight optional fields: ids, tokens, an expiry, a login type
 * and an auto-login flag. Each field's initial value equals its DefaultValue, so a new instance
 * serializes to an empty message. Fields missing on read keep those defaults, and unknown fields
 * are kept through IExtensible.
 */
using System;

namespace PVPClient
{
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AutoLoginInfo")]
  	[global::System.Serializable]
  	internal class AutoLoginInfo : global::ProtoBuf.IExtensible
  	{
    	internal AutoLoginInfo() {}
    
    	/// <summary>
    	/// Strings start as "" to match DefaultValue(""), so an unset value is not written and a
    	/// missing one reads back as "" rather than null.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"facebook_fb_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue("")]
    	internal string facebook_fb_uid
    	{
      		get { return _facebook_fb_uid; }
      		set { _facebook_fb_uid = value; }
    	}
    	private string _facebook_fb_uid = "";
    	[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"auto_login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue(default(bool))]
    	internal bool auto_login
    	{
      		get { return _auto_login; }
      		set { _auto_login = value; }
    	}
    	private bool _auto_login;
    	/// <summary>
    	/// TwosComplement writes a plain varint, so a negative login_type costs ten bytes on the
    	/// wire; zero equals the default and is skipped.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"login_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	[global::System.ComponentModel.DefaultValue(default(int))]
    	internal int login_type
    	{
      		get { return _login_type; }
      		set { _login_type = value; }
    	}
    	private int _login_type;
    	[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"guest_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	[global::System.ComponentModel.DefaultValue(default(ulong))]
    	internal ulong guest_player_id
    	{
      		get { return _guest_player_id; }
      		set { _guest_player_id = value; }
    	}
    	private ulong _guest_player_id;
    	[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"facebook_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	[global::System.ComponentModel.DefaultValue(default(ulong))]
    	internal ulong facebook_player_id
    	{
      		get { return _facebook_player_id; }
      		set { _facebook_player_id = value; }
    	}
    	private ulong _facebook_player_id;
    	/// <summary>
    	/// Zero is the default and is omitted on write, so an expiry of 0 and an absent expiry read
    	/// back identically.
    	/// </summary>
    	[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"facebook_expires", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	[global::System.ComponentModel.DefaultValue(default(long))]
    	internal long facebook_expires
    	{
      		get { return _facebook_expires; }
      		set { _facebook_expires = value; }
    	}
    	private long _facebook_expires;
    	[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"facebook_access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue("")]
    	internal string facebook_access_token
    	{
      		get { return _facebook_access_token; }
      		set { _facebook_access_token = value; }
    	}
    	private string _facebook_access_token = "";
    	[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"guest_access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	[global::System.ComponentModel.DefaultValue("")]
    	internal string guest_access_token
    	{
      		get { return _guest_access_token; }
      		set { _guest_access_token = value; }
    	}
    	private string _guest_access_token = "";
    	/// <summary>
    	/// Holds wire fields that match no member here; protobuf-net fills it on read and writes it
    	/// back on serialize, so unrecognised fields survive a round trip.
    	/// </summary>
    	private global::ProtoBuf.IExtension extensionObject;
    	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}
}
