/*
 * One tickable friend row whose selection and lock state pass straight through to its Toggle,
 * cached in Awake, so Initialize and these properties need Awake to have run. Setting selected
 * fires the toggle's change event when the value changes.
 */
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.UI;

public class FriendSelectorItem : MonoBehaviour
{
    public Text playerName;
    public PlayerPortrait portrait;
    public PlayerAvatarDisplay avatar;
    public CountryCodeIcon countryIcon;

    private Toggle toggle;

    public SocialFriend friend { get; private set; }

    public bool selected
    {
        get { return toggle.isOn; }
        set { toggle.isOn = value; }
    }

    public bool interactable
    {
        set { toggle.interactable = value; }
    }


    void Awake()
    {
        toggle = GetComponent<Toggle>();
    }

    public void Initialize(SocialFriend friend)
    {
        this.friend = friend;
        playerName.text = friend.name;
        avatar.Initialize(friend.avatar);
    }
}
