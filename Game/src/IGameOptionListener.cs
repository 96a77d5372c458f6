/// <summary>
/// Receives each game option's new value when it changes: on/off switches as bools, the language as
/// a string.
/// </summary>
public interface IGameOptionListener
{
	void ChatChanged(bool newValue);
	void BGMChanged(bool newValue);
	void SoundChanged(bool newValue);
	void VibrationChanged(bool newValue);
	void NotificationChanged(bool newValue);
	void AllowAddFriendChanged(bool newValue);
	void DisplayRivalCountryChanged(bool newValue);
	void DisplayAimLineChanged(bool newValue);
	void LanguageChanged(string newValue);
}
