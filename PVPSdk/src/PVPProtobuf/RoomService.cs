#pragma warning disable 1591, 0612, 3021
using Proto = global::ProtoBuf;

namespace PVPProtobuf
{
        #region Messages
        /// <summary>
        /// The Name in ProtoContract is the contract name protobuf-net uses when describing the
        /// schema. The bytes on the wire carry only tag numbers, so renaming the class does not
        /// change the encoding.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"RoomInfo")]
        internal class RoomInfo : Proto.IExtensible {
            
            private string _room_id;
            private string _name;
            private int _max_fighter_number;
            private int _max_spectator_number;
            private int _fighter_number;
            private int _spectator_number;
            private bool _is_open;
            private bool _is_visible;
            private uint _custom_data_number;
            /// <summary>
            /// Repeated members are readonly lists created up front, so the getters never return
            /// null. Deserializing adds decoded items to the existing list instead of replacing it.
            /// </summary>
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _custom_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo> _member_infos = new global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo>();
            /// <summary>
            /// Each ulong in this list is written as a separate varint with its own tag, because
            /// IsPacked is not set on the property.
            /// </summary>
            private readonly global::System.Collections.Generic.List<ulong> _random_sequence = new global::System.Collections.Generic.List<ulong>();
            private int _state;
            private double _round_server_time;
            private double _server_time;
            /// <summary>
            /// protobuf-net can call a non-public parameterless constructor, so the library can
            /// build instances while code outside the assembly cannot.
            /// </summary>
            internal RoomInfo() {
            }
            
            /// <summary>
            /// Tag 1 is this value's identity on the wire. A peer built from the same tags keeps
            /// decoding it after a rename, but changing the number breaks compatibility with such
            /// peers.
            /// </summary>
            [Proto.ProtoMember(1, IsRequired = true, Name=@"room_id", DataFormat = Proto.DataFormat.Default)]
            internal string room_id {
                get { return _room_id; }
                set { _room_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = Proto.DataFormat.Default)]
            internal string name {
                get { return _name; }
                set { _name = value; }
            }
            
            /// <summary>
            /// TwosComplement writes the int as a plain varint. For example, 4 becomes the single
            /// byte 0x04 after the tag, while any negative value takes ten bytes because it is
            /// sign-extended to 64 bits.
            /// </summary>
            [Proto.ProtoMember(3, IsRequired = true, Name=@"max_fighter_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int max_fighter_number {
                get { return _max_fighter_number; }
                set { _max_fighter_number = value; }
            }
            
            [Proto.ProtoMember(4, IsRequired = true, Name=@"max_spectator_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int max_spectator_number {
                get { return _max_spectator_number; }
                set { _max_spectator_number = value; }
            }
            
            /// <summary>
            /// Nothing here checks fighter_number against max_fighter_number. For example, a count
            /// of 5 with a maximum of 4 is serialized exactly as set.
            /// </summary>
            [Proto.ProtoMember(5, IsRequired = true, Name=@"fighter_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int fighter_number {
                get { return _fighter_number; }
                set { _fighter_number = value; }
            }
            
            [Proto.ProtoMember(6, IsRequired = true, Name=@"spectator_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int spectator_number {
                get { return _spectator_number; }
                set { _spectator_number = value; }
            }
            
            /// <summary>
            /// A bool travels as a varint 0 or 1. Because IsRequired is true, false is still
            /// written rather than left out.
            /// </summary>
            [Proto.ProtoMember(7, IsRequired = true, Name=@"is_open", DataFormat = Proto.DataFormat.Default)]
            internal bool is_open {
                get { return _is_open; }
                set { _is_open = value; }
            }
            
            [Proto.ProtoMember(8, IsRequired = true, Name=@"is_visible", DataFormat = Proto.DataFormat.Default)]
            internal bool is_visible {
                get { return _is_visible; }
                set { _is_visible = value; }
            }
            
            /// <summary>
            /// custom_data_number is a separate uint field. Nothing in this class derives it from
            /// custom_data.Count or keeps the two in step.
            /// </summary>
            [Proto.ProtoMember(9, IsRequired = true, Name=@"custom_data_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal uint custom_data_number {
                get { return _custom_data_number; }
                set { _custom_data_number = value; }
            }
            
            /// <summary>
            /// Repeated members carry no IsRequired flag. An empty list adds no bytes, so an empty
            /// list and an absent field read back the same.
            /// </summary>
            [Proto.ProtoMember(10, Name=@"custom_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> custom_data {
                get { return _custom_data; }
            }
            
            [Proto.ProtoMember(11, Name=@"member_infos", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo> member_infos {
                get { return _member_infos; }
            }
            
            /// <summary>
            /// Elements are unsigned 64-bit values, so a value near 2^64 takes ten bytes as a
            /// varint while small values take one.
            /// </summary>
            [Proto.ProtoMember(12, Name=@"random_sequence", DataFormat = Proto.DataFormat.TwosComplement)]
            internal global::System.Collections.Generic.List<ulong> random_sequence {
                get { return _random_sequence; }
            }
            
            /// <summary>
            /// state is a bare int with no enum behind it here, so any value, including negatives,
            /// passes through unchanged.
            /// </summary>
            [Proto.ProtoMember(13, IsRequired = true, Name=@"state", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int state {
                get { return _state; }
                set { _state = value; }
            }
            
            /// <summary>
            /// round_server_time and server_time are independent doubles. This class relates them
            /// in no way and checks neither.
            /// </summary>
            [Proto.ProtoMember(14, IsRequired = true, Name=@"round_server_time", DataFormat = Proto.DataFormat.TwosComplement)]
            internal double round_server_time {
                get { return _round_server_time; }
                set { _round_server_time = value; }
            }
            
            [Proto.ProtoMember(15, IsRequired = true, Name=@"server_time", DataFormat = Proto.DataFormat.TwosComplement)]
            internal double server_time {
                get { return _server_time; }
                set { _server_time = value; }
            }
            /// <summary>
            /// Holds wire fields this contract does not declare. It stays null until protobuf-net
            /// asks for it with createIfMissing set to true.
            /// </summary>
            private Proto.IExtension extensionObject;
    
            /// <summary>
            /// This explicit IExtensible implementation hands the ref field to
            /// Extensible.GetExtensionObject. That helper creates the store lazily only when
            /// createIfMissing is true; otherwise it returns whatever the field currently holds.
            /// </summary>
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            
            /// <summary>
            /// The nested type starts its own tag numbering at 1, independent of RoomInfo's tags.
            /// Other messages in this file refer to it as RoomInfo.MemberInfo.
            /// </summary>
            [global::System.Serializable, Proto.ProtoContract(Name=@"MemberInfo")]
            internal class MemberInfo : Proto.IExtensible {
                
                /// <summary>
                /// player_id is a ulong varint. The other messages that name a player, such as the
                /// leave and message broadcasts, also use ulong, so their values can be compared
                /// with this one directly.
                /// </summary>
                private ulong _player_id;
                private int _category;
                /// <summary>
                /// Like the room-level counter, this uint is stored apart from the custom_data list
                /// and is not computed from it.
                /// </summary>
                private uint _custom_data_number;
                private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _custom_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
                /// <summary>
                /// is_leave is an int rather than a bool, so values other than 0 and 1 are carried
                /// unchanged.
                /// </summary>
                private int _is_leave;
                private int _cluster_id;
                internal MemberInfo() {
                }
                
                [Proto.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = Proto.DataFormat.TwosComplement)]
                internal ulong player_id {
                    get { return _player_id; }
                    set { _player_id = value; }
                }
                
                [Proto.ProtoMember(2, IsRequired = true, Name=@"category", DataFormat = Proto.DataFormat.TwosComplement)]
                internal int category {
                    get { return _category; }
                    set { _category = value; }
                }
                
                [Proto.ProtoMember(3, IsRequired = true, Name=@"custom_data_number", DataFormat = Proto.DataFormat.TwosComplement)]
                internal uint custom_data_number {
                    get { return _custom_data_number; }
                    set { _custom_data_number = value; }
                }
                
                [Proto.ProtoMember(4, Name=@"custom_data", DataFormat = Proto.DataFormat.Default)]
                internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> custom_data {
                    get { return _custom_data; }
                }
                
                [Proto.ProtoMember(5, IsRequired = true, Name=@"is_leave", DataFormat = Proto.DataFormat.TwosComplement)]
                internal int is_leave {
                    get { return _is_leave; }
                    set { _is_leave = value; }
                }
                
                [Proto.ProtoMember(6, IsRequired = true, Name=@"cluster_id", DataFormat = Proto.DataFormat.TwosComplement)]
                internal int cluster_id {
                    get { return _cluster_id; }
                    set { _cluster_id = value; }
                }
                private Proto.IExtension extensionObject;
        
                Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
                { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            }
        }
  
        /// <summary>
        /// Sent with the whole RoomInfo plus a separate list of MemberInfo entries. The nested
        /// RoomInfo is written as a length-prefixed embedded message under tag 1.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_OtherMemberEnterRoom_Broadcast")]
        internal class Room_OtherMemberEnterRoom_Broadcast : Proto.IExtensible {
            
            /// <summary>
            /// Unlike the list fields, this reference starts null, so a freshly constructed
            /// broadcast has no RoomInfo until one is assigned or decoded.
            /// </summary>
            private global::PVPProtobuf.RoomInfo _room_info;
            /// <summary>
            /// new_member_info is a separate list from room_info.member_infos. The same player may
            /// appear in both, and nothing here removes the duplicate.
            /// </summary>
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo> _new_member_info = new global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo>();
            internal Room_OtherMemberEnterRoom_Broadcast() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"room_info", DataFormat = Proto.DataFormat.Default)]
            internal global::PVPProtobuf.RoomInfo room_info {
                get { return _room_info; }
                set { _room_info = value; }
            }
            
            [Proto.ProtoMember(2, Name=@"new_member_info", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.RoomInfo.MemberInfo> new_member_info {
                get { return _new_member_info; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Carries only the room id string, written length-delimited under tag 1.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_CloseRoom_Request")]
        internal class Room_CloseRoom_Request : Proto.IExtensible {
            
            private string _room_id;
            internal Room_CloseRoom_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"room_id", DataFormat = Proto.DataFormat.Default)]
            internal string room_id {
                get { return _room_id; }
                set { _room_id = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_LeaveRoom_Request")]
        internal class Room_LeaveRoom_Request : Proto.IExtensible {
            
            /// <summary>
            /// ext is required, so even ext = 0 is written. That makes the message the two bytes
            /// 0x08 0x00: tag 1 with varint wire type, then the value.
            /// </summary>
            private int _ext;
            internal Room_LeaveRoom_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"ext", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int ext {
                get { return _ext; }
                set { _ext = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Returns two required values: an int lobby_id and the string room_id.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_LeaveRoom_Response")]
        internal class Room_LeaveRoom_Response : Proto.IExtensible {
            
            private int _lobby_id;
            private string _room_id;
            internal Room_LeaveRoom_Response() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"lobby_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int lobby_id {
                get { return _lobby_id; }
                set { _lobby_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"room_id", DataFormat = Proto.DataFormat.Default)]
            internal string room_id {
                get { return _room_id; }
                set { _room_id = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Holds only the player id, and its ulong type matches MemberInfo.player_id.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_OtherMemberLeaveRoom_Broadcast")]
        internal class Room_OtherMemberLeaveRoom_Broadcast : Proto.IExtensible {
            
            private ulong _member_player_id;
            internal Room_OtherMemberLeaveRoom_Broadcast() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"member_player_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal ulong member_player_id {
                get { return _member_player_id; }
                set { _member_player_id = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// The payload is an opaque byte array written length-delimited. custom_command_id and
        /// target_type are plain ints that travel beside it and are not interpreted in this class.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_NewMessage_Request")]
        internal class Room_NewMessage_Request : Proto.IExtensible {
            
            private int _custom_command_id;
            private byte[] _message;
            private int _target_type;
            internal Room_NewMessage_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"custom_command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int custom_command_id {
                get { return _custom_command_id; }
                set { _custom_command_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = Proto.DataFormat.Default)]
            internal byte[] message {
                get { return _message; }
                set { _message = value; }
            }
            
            [Proto.ProtoMember(3, IsRequired = true, Name=@"target_type", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int target_type {
                get { return _target_type; }
                set { _target_type = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Compared with the request, this adds from_player_id and has no target_type.
        /// custom_command_id moves to tag 2 and message to tag 3, so request and response tags do
        /// not line up.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_NewMessage_Broadcast")]
        internal class Room_NewMessage_Broadcast : Proto.IExtensible {
            
            private ulong _from_player_id;
            private int _custom_command_id;
            private byte[] _message;
            internal Room_NewMessage_Broadcast() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"from_player_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal ulong from_player_id {
                get { return _from_player_id; }
                set { _from_player_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"custom_command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int custom_command_id {
                get { return _custom_command_id; }
                set { _custom_command_id = value; }
            }
            
            [Proto.ProtoMember(3, IsRequired = true, Name=@"message", DataFormat = Proto.DataFormat.Default)]
            internal byte[] message {
                get { return _message; }
                set { _message = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Holds only custom_command_id, required under tag 1, so a value of 0 is still written.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_NewMessage_Response")]
        internal class Room_NewMessage_Response : Proto.IExtensible {
            
            private int _custom_command_id;
            internal Room_NewMessage_Response() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"custom_command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int custom_command_id {
                get { return _custom_command_id; }
                set { _custom_command_id = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Pairs an int message_id with an opaque byte payload. Both are required, under tags 1 and
        /// 2.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_SendRoomCacheMessage_Request")]
        internal class Room_SendRoomCacheMessage_Request : Proto.IExtensible {
            
            private int _message_id;
            private byte[] _message;
            internal Room_SendRoomCacheMessage_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"message_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int message_id {
                get { return _message_id; }
                set { _message_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = Proto.DataFormat.Default)]
            internal byte[] message {
                get { return _message; }
                set { _message = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Carries four independent lists beside update_range and command_id: Pair entries to
        /// update, strings to delete, Pair entries under check_data and strings under
        /// check_data_not_exist. Nothing here stops the same string from appearing in more than one
        /// list.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_UpdateMemberCustomData_Request")]
        internal class Room_UpdateMemberCustomData_Request : Proto.IExtensible {
            
            /// <summary>
            /// update_range is required here under tag 1. In the matching response and broadcast it
            /// becomes optional, under tags 7 and 6.
            /// </summary>
            private int _update_range;
            private int _command_id;
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _being_updated_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            /// <summary>
            /// Deleted entries are plain strings, while updated and checked entries are Pair
            /// values.
            /// </summary>
            private readonly global::System.Collections.Generic.List<string> _being_deleted_data = new global::System.Collections.Generic.List<string>();
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _check_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
            internal Room_UpdateMemberCustomData_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"update_range", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_range {
                get { return _update_range; }
                set { _update_range = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int command_id {
                get { return _command_id; }
                set { _command_id = value; }
            }
            
            [Proto.ProtoMember(3, Name=@"being_updated_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> being_updated_data {
                get { return _being_updated_data; }
            }
            
            [Proto.ProtoMember(4, Name=@"being_deleted_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> being_deleted_data {
                get { return _being_deleted_data; }
            }
            
            [Proto.ProtoMember(5, Name=@"check_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> check_data {
                get { return _check_data; }
            }
            
            [Proto.ProtoMember(6, Name=@"check_data_not_exist", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> check_data_not_exist {
                get { return _check_data_not_exist; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Mirrors the request's four lists under tags 3 to 6 as updated_data, deleted_data,
        /// check_data and check_data_not_exist. It adds custom_data_number at tag 2 and moves
        /// update_range to optional tag 7, so values must be copied by property, not by tag.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_UpdateMemberCustomData_Response")]
        internal class Room_UpdateMemberCustomData_Response : Proto.IExtensible {
            
            private int _command_id;
            /// <summary>
            /// This count is set independently of the lists below, and nothing here derives it from
            /// them.
            /// </summary>
            private uint _custom_data_number;
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _updated_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _deleted_data = new global::System.Collections.Generic.List<string>();
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _check_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
            private int _update_range;
            internal Room_UpdateMemberCustomData_Response() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int command_id {
                get { return _command_id; }
                set { _command_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"custom_data_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal uint custom_data_number {
                get { return _custom_data_number; }
                set { _custom_data_number = value; }
            }
            
            [Proto.ProtoMember(3, Name=@"updated_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> updated_data {
                get { return _updated_data; }
            }
            
            [Proto.ProtoMember(4, Name=@"deleted_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> deleted_data {
                get { return _deleted_data; }
            }
            
            [Proto.ProtoMember(5, Name=@"check_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> check_data {
                get { return _check_data; }
            }
            
            [Proto.ProtoMember(6, Name=@"check_data_not_exist", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> check_data_not_exist {
                get { return _check_data_not_exist; }
            }
            
            /// <summary>
            /// With IsRequired false and a DefaultValue of 0, protobuf-net leaves the field out
            /// when it is 0. A reader then sees 0 whether it was sent or not. A value of 3 is
            /// written as 0x38 0x03.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(int))]
            [Proto.ProtoMember(7, IsRequired = false, Name=@"update_range", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_range {
                get { return _update_range; }
                set { _update_range = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Carries the changed member's player id with the updated and deleted lists, but no check
        /// lists. update_range is optional at tag 6 instead of tag 7.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_UpdateMemberCustomData_Broadcast")]
        internal class Room_UpdateMemberCustomData_Broadcast : Proto.IExtensible {
            
            private ulong _member_player_id;
            private int _command_id;
            /// <summary>
            /// custom_data_number is required here, so 0 is still written under tag 3.
            /// </summary>
            private uint _custom_data_number;
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _updated_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _deleted_data = new global::System.Collections.Generic.List<string>();
            private int _update_range;
            internal Room_UpdateMemberCustomData_Broadcast() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"member_player_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal ulong member_player_id {
                get { return _member_player_id; }
                set { _member_player_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int command_id {
                get { return _command_id; }
                set { _command_id = value; }
            }
            
            [Proto.ProtoMember(3, IsRequired = true, Name=@"custom_data_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal uint custom_data_number {
                get { return _custom_data_number; }
                set { _custom_data_number = value; }
            }
            
            [Proto.ProtoMember(4, Name=@"updated_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> updated_data {
                get { return _updated_data; }
            }
            
            [Proto.ProtoMember(5, Name=@"deleted_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> deleted_data {
                get { return _deleted_data; }
            }
            
            /// <summary>
            /// As in the response, an update_range of 0 is omitted. A nonzero value such as 2 is
            /// written as 0x30 0x02.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(int))]
            [Proto.ProtoMember(6, IsRequired = false, Name=@"update_range", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_range {
                get { return _update_range; }
                set { _update_range = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Has the same layout as the member custom-data request for tags 1 to 6, plus an optional
        /// int update_server_time at tag 7.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_UpdateRoomCustomData_Request")]
        internal class Room_UpdateRoomCustomData_Request : Proto.IExtensible {
            
            private int _update_range;
            private int _command_id;
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _being_updated_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _being_deleted_data = new global::System.Collections.Generic.List<string>();
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _check_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
            /// <summary>
            /// update_server_time is an int here, while the time fields in the matching response
            /// and in RoomInfo are doubles.
            /// </summary>
            private int _update_server_time;
            internal Room_UpdateRoomCustomData_Request() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"update_range", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_range {
                get { return _update_range; }
                set { _update_range = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int command_id {
                get { return _command_id; }
                set { _command_id = value; }
            }
            
            [Proto.ProtoMember(3, Name=@"being_updated_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> being_updated_data {
                get { return _being_updated_data; }
            }
            
            [Proto.ProtoMember(4, Name=@"being_deleted_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> being_deleted_data {
                get { return _being_deleted_data; }
            }
            
            [Proto.ProtoMember(5, Name=@"check_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> check_data {
                get { return _check_data; }
            }
            
            [Proto.ProtoMember(6, Name=@"check_data_not_exist", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> check_data_not_exist {
                get { return _check_data_not_exist; }
            }
            
            /// <summary>
            /// Because the DefaultValue is 0, a request that leaves update_server_time at 0 sends
            /// no tag 7 at all, and the receiver reads 0.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(int))]
            [Proto.ProtoMember(7, IsRequired = false, Name=@"update_server_time", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_server_time {
                get { return _update_server_time; }
                set { _update_server_time = value; }
            }
            private Proto.IExtension extensionObject;
    
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Extends the member response layout with two optional double times at tags 7 and 8, which
        /// moves update_range to tag 9.
        /// </summary>
        [global::System.Serializable, Proto.ProtoContract(Name=@"Room_UpdateRoomCustomData_Response")]
        internal class Room_UpdateRoomCustomData_Response : Proto.IExtensible {
            
            private int _command_id;
            private uint _custom_data_number;
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _updated_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _deleted_data = new global::System.Collections.Generic.List<string>();
            private readonly global::System.Collections.Generic.List<global::PVPProtobuf.Pair> _check_data = new global::System.Collections.Generic.List<global::PVPProtobuf.Pair>();
            private readonly global::System.Collections.Generic.List<string> _check_data_not_exist = new global::System.Collections.Generic.List<string>();
            /// <summary>
            /// These two doubles start at 0.0 and stay there unless assigned or decoded.
            /// </summary>
            private double _round_server_time;
            private double _server_time;
            private int _update_range;
            internal Room_UpdateRoomCustomData_Response() {
            }
            
            [Proto.ProtoMember(1, IsRequired = true, Name=@"command_id", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int command_id {
                get { return _command_id; }
                set { _command_id = value; }
            }
            
            [Proto.ProtoMember(2, IsRequired = true, Name=@"custom_data_number", DataFormat = Proto.DataFormat.TwosComplement)]
            internal uint custom_data_number {
                get { return _custom_data_number; }
                set { _custom_data_number = value; }
            }
            
            [Proto.ProtoMember(3, Name=@"updated_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> updated_data {
                get { return _updated_data; }
            }
            
            [Proto.ProtoMember(4, Name=@"deleted_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> deleted_data {
                get { return _deleted_data; }
            }
            
            [Proto.ProtoMember(5, Name=@"check_data", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<global::PVPProtobuf.Pair> check_data {
                get { return _check_data; }
            }
            
            [Proto.ProtoMember(6, Name=@"check_data_not_exist", DataFormat = Proto.DataFormat.Default)]
            internal global::System.Collections.Generic.List<string> check_data_not_exist {
                get { return _check_data_not_exist; }
            }
            
            /// <summary>
            /// The default is 0.0, so a time of exactly zero is omitted and cannot be told apart
            /// from a response that never set it.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(double))]
            [Proto.ProtoMember(7, IsRequired = false, Name=@"round_server_time", DataFormat = Proto.DataFormat.TwosComplement)]
            internal double round_server_time {
                get { return _round_server_time; }
                set { _round_server_time = value; }
            }
            
            /// <summary>
            /// server_time follows the same omit-when-zero rule as round_server_time, with its own
            /// tag 8.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(double))]
            [Proto.ProtoMember(8, IsRequired = false, Name=@"server_time", DataFormat = Proto.DataFormat.TwosComplement)]
            internal double server_time {
                get { return _server_time; }
                set { _server_time = value; }
            }
            
            /// <summary>
            /// update_range uses tag 9 here, so a value of 1 is written as 0x48 0x01, while 0
            /// produces no bytes.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(int))]
            [Proto.ProtoMember(9, IsRequired = false, Name=@"update_range", DataFormat = Proto.DataFormat.TwosComplement)]
            internal int update_range {
                get { return _update_range; }
                set { _update_range = value; }
            }
            private Proto.IExtension extensionObject;
    
            /// <summary>
            /// Like every class in the file, it gives protobuf-net a lazily created store for
            /// unknown fields, so tags added by a newer peer are kept when the message is
            /// re-serialized.
            /// </summary>
            Proto.IExtension Proto.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Proto.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        #endregion
}

#pragma warning restore 1591, 0612, 3021
