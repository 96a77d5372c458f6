/*
 * Records which app versions the player has logged in with, as a list of Application.version
 * strings. It saves as protobuf, reads either a restricted BinaryFormatter payload or protobuf,
 * and Upload pushes it to the player's custom data.
 */
using PVPSdk;
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[ProtoContract, Serializable]
public class LoginVersionLog {
    [ProtoMember(1)]
    private List<string> loggedInVersion;

    public LoginVersionLog() {
        loggedInVersion = new List<string>();
    }

    public bool haveAnyVersionLog { get { return loggedInVersion.Count != 0; } }

    public bool currentVersionLoggedIn { get { return loggedInVersion.Contains(Application.version); } }

    public void LogCurrentVersion() {
        // Appends without checking, so calling it twice for one version stores that version twice;
        // check currentVersionLoggedIn first.
        loggedInVersion.Add(Application.version);
    }

    public static LoginVersionLog Deserialize(byte[] data) {
        using (MemoryStream m = new MemoryStream(data)) {
            try {
                BinaryFormatter b = new BinaryFormatter();
                b.Binder = new VersionLogBinder();
                return (LoginVersionLog)b.Deserialize(m);
            } catch (Exception) {
                // If the binary attempt throws for any reason, the same bytes are reread from the
                // start as protobuf.
                m.Seek(0, System.IO.SeekOrigin.Begin);
                return Serializer.Deserialize<LoginVersionLog>(m);
            }
        }
    }

    public byte[] Serialize() {
        using (MemoryStream ms = new MemoryStream()) {
            Serializer.Serialize(ms, this);
            return ms.ToArray();
        }
    }

    public void Upload() {
        UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();
        setter.loginVersionLog = this;
        setter.EndSet();
    }

    private sealed class VersionLogBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            if (typeName == typeof(LoginVersionLog).FullName) { return typeof(LoginVersionLog); }
            // The generic list's type name carries assembly details after the element type, so it
            // is matched by prefix; string[] is allowed because the list's backing array is
            // serialized with it.
            if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,")) { return typeof(List<string>); }
            if (typeName == typeof(string[]).FullName) { return typeof(string[]); }
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }
}
