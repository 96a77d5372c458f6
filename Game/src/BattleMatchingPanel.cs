/*
 * Drives the matchmaking screen from the start of the search until the fight begins. Show reads
 * the battle settings, shows the local player and starts a looping slide of rival heads. The match
 * result arrives through the events of a registered BattleMatchingService, or from the tutorial
 * coroutine after one second. Either way it reaches matchEnd, which sets matchEnded and fills in
 * both cues and the rival. The next slide that completes then starts EnterFight, which plays the
 * chip animation, counts up the prize and begins the fight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PVPSdk;
using PVPSdk.PVP;
using DG.Tweening;

public class BattleMatchingPanel : BasePanel {

	private Image selfImage;
	private Image rivalIamge;
	private Transform grid;
    private Animator animator;

	private Text prizeObj;

	private GameObject vsObj;

	private Image selfCueImg;
	private Image selfCueQualityImg;
	private Image rivalCueImg;
	private Image rivalCueQualityImg;
	private Text selfCueName;
	private Text rivalCueName;
    private Button backBtn;

    /// <summary>
    /// Index 0 is the local player and index 1 is the rival, who is only filled in by matchEnd.
    /// </summary>
    private MatchPlayer[] players = new MatchPlayer[2];

	/// <summary>
	/// Index of the rival head sprite shown during the slideshow, cycling 1, 2, 3, 0, so
	/// headSprites needs at least four entries.
	/// </summary>
	private int currHeadID = 0;

	/// <summary>
	/// Set by matchEnd and read when each slide completes to choose between sliding again and
	/// entering the fight; Show does not reset it.
	/// </summary>
	private bool matchEnded = false;

	private BattleValueConfig dataBlock;
	private bool isFree;

    /// <summary>
    /// Stops a second back press from cancelling and pushing the main panel again; Show clears it.
    /// </summary>
    private bool backButtonClicked = false;
    private CountryCodeIcon rivalFlag;
    
    private BattleMatchingResource battleMatchingResource;
    private BattleMatchingService matchingService;

    // Use this for initialization  
	public override void InitPanel (Transform panel) 
	{
		base.InitPanel (panel);

		this.selfImage = panel.FindChild ("Player/Player1/Image_Photo").GetComponent<Image> ();

		this.grid = panel.FindChild ("Player/Player2/Photos/Grid");
		this.rivalIamge = panel.FindChild ("Player/Player2/Photos/Grid/Photo1").GetComponent<Image> ();
        this.players[0] = panel.FindChild("Player/Player1").GetComponent<MatchPlayer>();
        this.players[1] = panel.FindChild("Player/Player2").GetComponent<MatchPlayer>();

		this.prizeObj = panel.FindChild ("Image_Container/Text_Chip").GetComponent<Text> ();

		this.vsObj = panel.FindChild ("Image_VS").gameObject;
        this.animator = panel.GetComponent<Animator>();

		this.selfCueImg = panel.FindChild ("CueShow/Player1/Cue").GetComponent<Image> ();
		this.selfCueQualityImg = panel.FindChild ("CueShow/Player1/CueLevel").GetComponent<Image> ();
		this.selfCueName = panel.FindChild ("CueShow/Player1/CueName").GetComponent<Text> ();

		this.rivalCueImg = panel.FindChild ("CueShow/Player2/Cue").GetComponent<Image> ();
		this.rivalCueQualityImg = panel.FindChild ("CueShow/Player2/CueLevel").GetComponent<Image> ();
		this.rivalCueName = panel.FindChild ("CueShow/Player2/CueName").GetComponent<Text> ();

        this.backBtn = panel.FindChild("Image_Back").GetComponent<Button>();
		this.backBtn.onClick.AddListener (ClickBackBtn);

		this.rivalFlag = panel.FindChild ("Player/Player2/Image_Flag").GetComponent<CountryCodeIcon> ();
		this.rivalFlag.gameObject.SetActive (false);

		this.battleMatchingResource = panel.GetComponent<BattleMatchingResource> ();
		
		// The device back key goes through the same handler as the on-screen button.
		panel.GetComponent<BackButtonHandler> ().SetHandler (ClickBackBtn);
    }

	public override void Show ( object param ) 
	{
        // param must be an object array holding the BattleValueConfig, a tutorial flag and a free
        // flag in that order; any other shape throws on the casts.
        var args = (object[])param;
        dataBlock = (BattleValueConfig)args[0];
        bool isTutorial = (bool)args[1];
        isFree = (bool)args[2];

		this.selfImage.sprite = battleMatchingResource.GetHeadSprite (0);

		GameSound.Play (GameSoundType.Matching, GameSoundType.VS);

		SlideShowImage ();
        players[0].ShowPlayer(PVPGlobal.localAppPlayer.name, PVPGlobal.localAppPlayer.avatar);

		this.panel.FindChild ("BG/Title_City").GetComponent<BattleCityTitle> ().ChangeTitle (dataBlock.name);

        // The tutorial skips real matchmaking and fakes a found match against an AI.
        if (isTutorial)
        {
            GetUICoroutine().StartCoroutine(TutorialMatchSucc());
        }

        // Cleared here; ClickBackBtn sets it after its first run.
        backButtonClicked = false;
	}

    public override void Destroy()
    {
        // Unsubscribing stops a late match result from calling into a destroyed panel. Only the
        // service passed to RegisterMatchingService most recently is unsubscribed.
        if (matchingService != null)
        {
            matchingService.matchSuccess -= matchSuccess;
            matchingService.matchFail -= matchFailed;
            matchingService = null;
        }
        base.Destroy();
    }

    /// <summary>
    /// The service's success and fail events both end the search through matchEnd, each after a
    /// different BallOneMatch setup.
    /// </summary>
    public void RegisterMatchingService(BattleMatchingService service)
    {
        matchingService = service;

        service.matchSuccess += matchSuccess;
        service.matchFail += matchFailed;
    }

    IEnumerator TutorialMatchSucc()
    {
        yield return new WaitForSeconds(1);

		GameAnalytics.instance.CustomEvent ("Tutorial", new System.Collections.Generic.Dictionary<string,object>{
			{"Step", "6-6"}
		});

		// The AI match must be set up before matchEnd runs, because matchEnd reads the rival cue
		// and the rival's name and avatar.
		SingleClass<BallOneMatch>.GetInstance().SetAIMatch();
		SingleClass<AiMgr>.GetInstance().CreateAi(true);
		this.matchEnd (CueManager.GetCueConfig(SingleClass<BallOneMatch>.GetInstance ().GetRivalCueID ()));
    }
	private int GetNextHeadID()
	{
		currHeadID++;
        // When the index passes 3 it wraps to 0, for example 3 becomes 4 and then 0.
        currHeadID = currHeadID > 3 ? 0 : currHeadID;
		return currHeadID;
	}

	public BattleValueConfig GetMatchBattleValue()
	{
		return dataBlock;
	}
	

	/// <summary>
	/// Hides the back button, because once a rival is found the match can no longer be cancelled.
	/// Also shows both cues, the rival and the rival's flag.
	/// </summary>
	void matchEnd (CueConfig rivalCue)
	{
		this.matchEnded = true;
        backBtn.gameObject.SetActive(false);

		var selfCue = FrontEndUserData.cueManager.currentCueConfig;
		selfCueImg.sprite = battleMatchingResource.cueSprites.GetSpriteByName (selfCue.spriteName);
		selfCueQualityImg.sprite = battleMatchingResource.cueQualitySprites.GetSpriteByName (selfCue.qualitySpriteName);
		selfCueName.text = selfCue.displayName;

		rivalCueImg.sprite = battleMatchingResource.cueSprites.GetSpriteByName (rivalCue.spriteName);
		rivalCueQualityImg.sprite = battleMatchingResource.cueQualitySprites.GetSpriteByName (rivalCue.qualitySpriteName);
		rivalCueName.text = rivalCue.displayName;

        players[1].ShowPlayer(SingleClass<FightMgr>.GetInstance().ballLogic.rival.name, SingleClass<FightMgr>.GetInstance().ballLogic.rival.avatar);

		rivalFlag.gameObject.SetActive (true);
		rivalFlag.Change (SingleClass<BallOneMatch>.GetInstance ().rivalCountryCode);
	}

	public void SetRivalPortrait(PortraitType portrait)
	{
		this.panel.FindChild("Player/Player2/Image_Portrait").GetComponent<PlayerPortrait>().Change(portrait);
	}

    private void SlideShowImage()
    {
        // After the match has ended, one last slower slide of 0.6 seconds plays before the fight
        // begins.
        float moveTime = matchEnded ? 0.6f : 0.3f;
        // SetUpdate(true) lets the tween run even if the time scale is paused.
        this.grid.transform.DOLocalMove(Vector3.zero, moveTime).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
            {

				// Each slide moves the grid from a y of 235 down to zero. It then jumps back up
				// and swaps in the next head, so the heads appear to scroll past one after
				// another.
				this.grid.transform.localPosition = new Vector3(0,235,0);

                this.rivalIamge.sprite = battleMatchingResource.GetHeadSprite(GetNextHeadID());

                // Each completed tween starts the next one, so the loop keeps going until
                // matchEnded is set.
                if (!matchEnded)
                {
                    SlideShowImage();
                }
                else
                {
                    this.animator.SetBool("Contain", true);
                    GetUICoroutine().StartCoroutine(EnterFight());
                }
            });
    }
    
	IEnumerator EnterFight()
	{
		GameSound.Stop (GameSoundType.Matching);
        // Timeline: 0.8 seconds after the slideshow ends the chips animate while the prize counts
        // up, and 3 seconds later the fight begins.
        yield return new WaitForSeconds( 0.8f );

		GameSound.Play (GameSoundType.MatchingChips);

		this.vsObj.SetActive (false); 

		this.panel.Find ("ChipInAnimation/Player1").GetComponent<ChipAnimation> ().TriggerAnimation ();

		this.panel.Find ("ChipInAnimation/Player2").GetComponent<ChipAnimation> ().TriggerAnimation ();

		GetUICoroutine ().StartCoroutine (ShowPrize ());

        yield return new WaitForSeconds(3);

		SingleClass<FightMgr>.GetInstance().BeginFight(dataBlock,false, isFree);
	}

	IEnumerator ShowPrize()
	{
		int currPrize = 0;
		int totalTime = 2;
		float startTime = Time.realtimeSinceStartup;

		while (currPrize < dataBlock.prize) {
			// The count is the share of two seconds that has passed, times the prize. For example,
			// with a prize of 1000 and 0.5 seconds gone, it shows 250. The value is capped at the
			// prize so the loop ends. A prize of zero or less skips the loop and leaves the text
			// unchanged.
			currPrize = (int)((Time.realtimeSinceStartup - startTime) / totalTime * dataBlock.prize);
			currPrize = currPrize > dataBlock.prize ? dataBlock.prize : currPrize;
			this.prizeObj.text = currPrize.ToString ();
			yield return new WaitForSeconds(0.03f);
		}
	}

    private void ClickBackBtn()
    {
        if (backButtonClicked)
        {
            return;
        }

        // No service is registered on the tutorial path, so there is nothing to cancel then.
        if (matchingService != null)
        {
            matchingService.Cancel();
        }
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);
        GameSound.Stop(GameSoundType.Matching);

        backButtonClicked = true;
    }
    
    /// <summary>
    /// A real opponent was found, so the rival's portrait is shown as well.
    /// </summary>
    private void matchSuccess()
    {
        SingleClass<BallOneMatch>.GetInstance().InitializeNormalMatch();
        matchEnd(CueManager.GetCueConfig(SingleClass<BallOneMatch>.GetInstance().GetRivalCueID()));
        SetRivalPortrait(SingleClass<BallOneMatch>.GetInstance().rivalPortrait);
    }

    private void matchFailed()
    {
        // Matchmaking failed, so the match goes ahead against an AI and the portrait is not
        // changed.
        SingleClass<BallOneMatch>.GetInstance().InitializeAIMatch();
        matchEnd(CueManager.GetCueConfig(SingleClass<BallOneMatch>.GetInstance().GetRivalCueID()));
    }
}
