using System;
using UnityEngine;

/// <summary>
/// A chat pack sold in the shop; type is a ChatType name (Emoji or Phrase).
/// </summary>
[Serializable]
public class ChatConfig
{
	public int id;
	public string type;
	public string name;
	public int displayNameTextID;
	public int display;
	public int weight;
	public int chip;
	public int gold;

	public string displayName
	{
		get { return RuntimeGameConfigs.instance.text.GetText(displayNameTextID); }
	}
}

public class ChatConfigTable : ScriptableObject
{
	// Serializble Datas.
	public ChatConfig[] configs;
}
