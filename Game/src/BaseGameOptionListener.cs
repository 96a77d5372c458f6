/*
 * Gives MonoBehaviours an empty handler for every game option change, so a subclass overrides only
 * the handlers it needs. Registration with GameOptions happens in Start and is undone in
 * OnDestroy, so changes made before Start are not delivered.
 */
using UnityEngine;

public class BaseGameOptionListener : MonoBehaviour, IGameOptionListener {
    public virtual void ChatChanged(bool newValue) {

    }

    public virtual void BGMChanged(bool newValue) {

    }

    public virtual void SoundChanged(bool newValue) {

    }

    public virtual void VibrationChanged(bool newValue) {

    }

    public virtual void NotificationChanged(bool newValue) {
        
    }

    public virtual void AllowAddFriendChanged(bool newValue) {
        
    }

    public virtual void DisplayRivalCountryChanged(bool newValue) {
        
    }

    public virtual void DisplayAimLineChanged(bool newValue) {
        
    }

    public virtual void LanguageChanged(string newValue) {
        
    }

    /// <summary>
    /// A subclass overriding Start or OnDestroy must call the base version, or registration or
    /// removal is skipped.
    /// </summary>
    protected virtual void Start() {
        GameOptions.AddListener(this);
    }

    protected virtual void OnDestroy() {
        GameOptions.RemoveListener(this);
    }
}
