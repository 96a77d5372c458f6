/*
 * Runs the personal data popup for either the local player or another player. Initialize fills the
 * sub panels from supplied data. InitializeAsLocalUserInformation waits for the game server and
 * then fills them with local data. ClosePanel and SwitchPanel both start the fade-out through the
 * animator's FadeFlag. When FadeOutAnimationEnd runs, it pops this panel and, if SwitchPanel chose
 * a target, pushes that panel.
 */
using System.Collections;
using UnityEngine;
using PVPSdk;

public class PersonalDataPanel : MonoBehaviour
{
	public BasePersonalDataPanel[] subPanels;
	public GameObject addFriendButton;
	public PlayerAvatarDisplay avatarDisplay;

	public bool inBattle
	{
		get;private set;
	}

	/// <summary>
	/// NONE means the fade-out only closes this panel; SwitchPanel sets a real target.
	/// </summary>
	private UIMgr.PanelType nextPanel;
	private System.Action<Transform> nextPanelPopCB;
	private IAppPlayerInfo data;
	private bool isLocalUser;

	public void ClosePanel()
	{
		GameSound.Play(GameSoundType.Return);
		this.nextPanel = UIMgr.PanelType.NONE;
		this.nextPanelPopCB = null;
		this.GetComponent<Animator>().SetBool("FadeFlag", false);								
	}

	public void Initialize(IAppPlayerInfo data, bool inBattle = false)
	{
		this.inBattle = inBattle;
		this.data = data;
		// Must be set before initializeSubPanels, which uses it to choose between local and
		// supplied data.
		this.isLocalUser = false;
		this.initializeSubPanels(data);
        // The add-friend button appears only when the viewer logged in with WeChat, the profile is
        // not their own, the profile's login is WeChat or QQ, and the two are not friends yet.
        var isQQPlayer = data.loginType == PVPSdk.PVP.LoginType.WeChat || data.loginType == PVPSdk.PVP.LoginType.QQ;
		var isNotMe = PVPGlobal.player.loginType == PVPSdk.PVP.LoginType.WeChat && data.playerId != PVPGlobal.localAppPlayer.playerId;
		var beNotFriend = isQQPlayer && !FriendSystem.instance.IsFriend(data.playerId);
		addFriendButton.SetActive(isNotMe && beNotFriend);
	}

	public void InitializeAsLocalUserInformation(bool inBattle = false)
	{
		this.inBattle = inBattle;
		this.isLocalUser = true;
		// Local data is read only after the game server connection exists, so filling waits in a
		// coroutine.
		StartCoroutine(initializeLocalUserInformation());
	}

	public void SwitchPanel(UIMgr.PanelType targetPanelType, System.Action<Transform> nextPanelPopCB = null)
	{
		this.nextPanel = targetPanelType;
		this.nextPanelPopCB = nextPanelPopCB;
        GameSound.Play(GameSoundType.Change);
		this.GetComponent<Animator>().SetBool("FadeFlag", false);
	}

	public void FadeOutAnimationEnd()
	{
		// This panel is popped before the next one is pushed, and the callback gets the new
		// panel's transform.
		SingleClass<UIMgr>.GetInstance().PopPanel();
		if (nextPanel != UIMgr.PanelType.NONE)
		{
			var panelTransform = SingleClass<UIMgr>.GetInstance().PushPanel(nextPanel).panel;
			if (nextPanelPopCB != null)
			{
				nextPanelPopCB(panelTransform);
			}
		}
	}

	public void AddFriend()
	{
		FriendSystem.instance.AddFriend(data.playerId);
		addFriendButton.SetActive(false);
	}

	void Awake()
	{
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
	}

	void OnEnable()
	{
		GetComponent<Animator>().SetBool("FadeFlag", true);
        GameSound.Play(GameSoundType.Change);
		// Alpha is held at zero for the first frame after enabling, then set back to one.
		StartCoroutine(delayDisplayOneFrame());
	}

	private IEnumerator initializeLocalUserInformation()
	{
		while (!PVPGlobal.connectedToGameServer)
		{
			yield return 0;
		}

		this.addFriendButton.SetActive(false);
		this.data = new AppPlayerInfoAdapter(PVPGlobal.localAppPlayer);
		this.initializeSubPanels(this.data);
	}

	private void initializeSubPanels(IAppPlayerInfo data)
	{
		if (isLocalUser)
		{
			foreach (BasePersonalDataPanel subPanel in this.subPanels)
			{
				subPanel.InitializeAsLocal();
			}
		}
		else
		{
			foreach (BasePersonalDataPanel subPanel in this.subPanels)
			{
				subPanel.Initialize(data);
			}
		}

		// With no avatar URL, the avatar from any earlier profile stays on screen.
		if (!string.IsNullOrEmpty(data.avatar))
		{
			Debug.Log("Initialize avatar " + data.avatar);
			this.avatarDisplay.Initialize(data.avatar);
		}
	}

	private IEnumerator delayDisplayOneFrame()
	{
		this.GetComponent<CanvasGroup>().alpha = 0;
		yield return 0;
		this.GetComponent<CanvasGroup>().alpha = 1;
	}
}
