using System.IO;
using ProtoBuf;

/// <summary>
/// The free-chip state saved in the custom data under "freeChip". The free-chip timer itself is
/// piggybankTime with the constant FreeChipsLimit, so nothing else is kept here yet.
/// </summary>
[System.Serializable]
[ProtoContract]
public class FreeChip {
	public static FreeChip Deserialize(byte[] bytes) {
		using(var stream = new MemoryStream(bytes)) {
			return Serializer.Deserialize<FreeChip>(stream);
		}
	}

	public byte[] Serialize() {
		using(var stream = new MemoryStream()) {
			Serializer.Serialize(stream, this);
			return stream.ToArray();
		}
	}
}
