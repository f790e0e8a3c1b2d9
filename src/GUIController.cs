/*
 * Drives the game's menus and in-game overlays by switching NGUI panels on and off; most screen
 * changes first call DisableAll and then show one panel, which AnimatePanel slides in from
 * off-screen. Navigation lives in currentMenu and the backAction delegate: each Enter method sets
 * them so Back reaches the right screen, and the shop and settings save the previous delegate and
 * restore it when they close. GameManager events drive game start, game end and the crash-continue
 * flow. AdsManager's credit event reaches RewardVideos, which grants whatever currentRewardType
 * and rewardValue were last set by ShowVideoPanel or ShowUnlockLevel. Level tiles are collected
 * once in Start from levelGrid, ordered by object name and refreshed from GameManager's per-car
 * arrays in PrepareLevelSelection.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GUIController : SingletonBehaviour<GUIController> {

    // Панели

    private UIRoot uiRoot;

    public GameObject panelChooseRide;
    public GameObject panelChooseMode;
    public GameObject panelLevels;
    public GameObject panelSettings;
    public GameObject panelPause;
    public GameObject panelSummary;
    public GameObject panelSummaryFailed;
    public GameObject panelGame;
    public GameObject panelShop;
    public GameObject panelUnlockLevel;
    public GameObject panelAdNotAvailable;
    public GameObject panelContinue;
    public GameObject panelBuyContinue;
    /// <summary>
    /// Help pages shown one at a time; helpIdx selects the visible page and wraps at both ends.
    /// </summary>
    public GameObject[] panelsHelp;
    public GameObject panelMoreGames;
    public GameObject panelFirstSteering;

    public GameObject panelVideoUnlockLevels;
    public GameObject panelVideoUnlockCars;
    public GameObject panelVideoAddProtection;
    public GameObject panelShopPaid;
    public GameObject panelVideoAddProtectionPaid;

    /// <summary>
    /// Shared between the code that offers a reward (ShowVideoPanel, ShowUnlockLevel) and
    /// RewardVideos, which grants it once an ad credit arrives, so the most recent offer decides
    /// what is granted.
    /// </summary>
    public RewardType currentRewardType;
    /// <summary>
    /// Meaning depends on currentRewardType: one less than the level number for LEVEL, a protection
    /// count (3) for PROTECTIONS, and an index into unlockedCars for CAR.
    /// </summary>
    public int rewardValue;



    public UILabel levelsToUnlock;
    public GameObject[] lockCars;


    /// <summary>
    /// The panel that LeaveShop and LeaveSettings reopen; the shop and settings screens do not
    /// overwrite it.
    /// </summary>
    GameObject currentMenu;

    int helpIdx;

    [HideInInspector]
    public bool multiplayerGame = false;

	public UILabel smallLevel, bigLevel;

	public UILabel summaryBestTime, summaryTime, summaryTargetTime, summaryScore, summaryLevel;
	public UISprite[] summaryStars;

    public UILabel summaryFailedBestTime, summaryFailedTargetTime, summaryFailedLevel;
	public UILabel protectionsFromGameModeLabel;
	public UILabel[] worldRanks;

	public UILabel crateCounter;

	public GameObject panelTutorial;


	public Transform levelGrid;

    [HideInInspector]
    public Timer timer;

    delegate void VoidDelegate();
    /// <summary>
    /// Called by Back; null makes Back do nothing, which is how screens that must not be left
    /// (level start, game over, continue prompt) block it.
    /// </summary>
    VoidDelegate backAction;
    /// <summary>
    /// Each holds the backAction that was active before the shop or settings opened, so leaving
    /// restores it.
    /// </summary>
    VoidDelegate shopBackAction, settingsBackAction;

	/// <summary>
	/// Records whether the "ad not available" panel covered the buy-continue panel or the
	/// unlock-level panel, so CloseVideoNotAvailable reopens the right one.
	/// </summary>
	bool adForContinue = false;

    public GameObject progressBar;
    public UISprite progressBarValue;

    public UILabel parkingSpeedLabel, parkingEngineWarning, parkingAcc;

    /// <summary>
    /// After the sort in Start, a tile's position in this list is its level number and the index
    /// used into GameManager's levelsUnlocked, levelScores and levelStars.
    /// </summary>
    private List<Level> levels = new List<Level>();

    /// <summary>
    /// Static, so it survives scene loads: the first GUIController to wake becomes the lasting one,
    /// and any copy a later scene brings is destroyed.
    /// </summary>
    static bool menuCreated = false;

    void Awake() {
        

            // The GameManager handlers are added only here, on the instance that is kept, so each
            // event reaches one controller.
            if (!menuCreated)
            {
                menuCreated = true;
                DontDestroyOnLoad(gameObject);
                _instance = this;

                uiRoot = GetComponent<UIRoot>();

                GameManager.OnGameStart += OnGameStart;
                GameManager.OnGameEnd += GameOver;
                GameManager.OnShowContinue += ShowContinue;
                GameManager.OnResumeFromContinue += ResumeFromContinue;

               
            }
            else
            {
                // Removes the duplicate inside Awake, before its Start can run and reset the UI.
                DestroyImmediate(gameObject);
            }
	}

    void Start() {

        DisableAll();

        if(SingletonBehaviour<GameManager>.instance.inGame)
        {
            DisableProgressBar();
        }

        // Each child of levelGrid is a level tile whose second child must contain objects named
        // "Label - score", "Lock" and "Stars"; a tile lacking one of them makes the lookups below
        // fail.
        foreach(Transform item in levelGrid)
        {
            Level l = new Level();
            l.parent = item.gameObject;
            l.score = item.GetChild(1).FindChild("Label - score").GetComponent<UILabel>();
            l.lockSprite = item.GetChild(1).FindChild("Lock").gameObject;

            foreach(Transform star in item.GetChild(1).FindChild("Stars"))
            {
                l.stars.Add(star.GetComponent<UISprite>());
            }
            // Sorting by name makes stars[j] the j-th star in order, so PrepareLevelSelection can
            // light the first N stars by index.
            l.stars.Sort((x , y)=>string.Compare(x.name , y.name, System.StringComparison.CurrentCulture));
          
            levels.Add(l);
        }

        // The list index becomes the level number, so tile names have to sort into level order as
        // plain strings.
        levels.Sort((x, y) => string.Compare(x.parent.name, y.parent.name, System.StringComparison.CurrentCulture));

        
        EnterChooseRide();
        Debug.Log("enter ui");
    }
        

    /// <summary>
    /// Puts the panel's "Content" child one full screen away, opposite to its PanelAnimation
    /// direction, then slides it back to the centre. For "right" it starts at -Screen.width *
    /// pixelSizeAdjustment, left of the view, and moves right. The panel needs a PanelAnimation
    /// component and a child named "Content".
    /// </summary>
    void AnimatePanel(GameObject panel)
    {

        var animation = panel.GetComponent<PanelAnimation>().animationDirection;
		var panelTransform = panel.transform.FindChild ("Content");

        switch(animation)
        {
            case PanelAnimation.AnimationDirections.right:
                panelTransform.localPosition = new Vector3(-Screen.width * uiRoot.pixelSizeAdjustment, 0, 0);
                break;
            case PanelAnimation.AnimationDirections.left:
                panelTransform.localPosition = new Vector3(Screen.width * uiRoot.pixelSizeAdjustment, 0, 0);
                break;
            case PanelAnimation.AnimationDirections.top:
                panelTransform.localPosition = new Vector3(0, Screen.height* uiRoot.pixelSizeAdjustment, 0);
                break;
            case PanelAnimation.AnimationDirections.down:
                panelTransform.localPosition = new Vector3(0, -Screen.height* uiRoot.pixelSizeAdjustment, 0);
                break;
        }

        StartCoroutine(ShowPanelAnimation(panelTransform));
    }

    /// <summary>
    /// Runs for about one second of RealTime, which ignores Time.timeScale, so panels still slide
    /// while the game is frozen for the continue prompt. SmoothDamp with a 0.15 s smooth time gets
    /// close to zero well before the loop ends; the last assignment snaps it exactly to the centre.
    /// </summary>
    IEnumerator ShowPanelAnimation(Transform panel)
    {
        float time = 0;
        Vector3 refVel = Vector3.zero;

        while (time <= 1)
        {
            panel.localPosition = Vector3.SmoothDamp(panel.localPosition, Vector3.zero, ref refVel, 0.15f, float.PositiveInfinity, RealTime.deltaTime);

            time += RealTime.deltaTime;

            yield return 0;
        }

        panel.localPosition = Vector3.zero;
    }




    void Back()
    {
        if (backAction != null)
        {
            backAction();
        }
    }
    
    /// <summary>
    /// Hides the main panels and the banner ad. The help pages, panelMoreGames and the paid panels
    /// are left as they are.
    /// </summary>
    void DisableAll() {

        
        panelChooseMode.SetActive(false);
        panelChooseRide.SetActive(false);
        panelLevels.SetActive(false);
        panelSettings.SetActive(false);
        panelPause.SetActive(false);
        panelSummary.SetActive(false);
        panelSummaryFailed.SetActive(false);
        panelGame.SetActive(false);
        panelShop.SetActive(false);
        panelUnlockLevel.SetActive(false);
        panelAdNotAvailable.SetActive(false);
        panelContinue.SetActive(false);
        panelBuyContinue.SetActive(false);
        panelTutorial.SetActive(false);
        panelFirstSteering.SetActive(false);
        panelVideoAddProtection.SetActive(false);
        panelVideoUnlockCars.SetActive(false);
        panelVideoUnlockLevels.SetActive(false);

        SingletonBehaviour<AdsManager>.instance.HideBannerAd();

    }

    /// <summary>
    /// On the very first call, with no "FirstSteering" flag yet, the first-steering panel is shown
    /// instead of the mode menu. The flag is saved before returning, so the next call reaches the
    /// mode menu.
    /// </summary>
    public void EnterChooseMode() {
		
		if (!PlayerPrefsX.GetBool("FirstSteering")) {
			DisableAll ();
			PlayerPrefsX.SetBool ("FirstSteering", true);
			panelFirstSteering.SetActive (true);
			return;
		}

		DisableAll();
        SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.MainMenu);
        panelChooseMode.SetActive(true);
        AnimatePanel(panelChooseMode);
        currentMenu = panelChooseMode;
        backAction = EnterChooseRide;


    }

    public void EnterChooseRide() {

		DisableAll();
        panelChooseRide.SetActive(true);
        currentMenu = panelChooseRide;
        // Back on this root screen quits the application.
        backAction = Application.Quit;
    }

    public void EnterShop() {
        DisableAll();
        panelShop.SetActive(true);
        AnimatePanel(panelShop);
        // currentMenu and its back action are kept, so LeaveShop can bring back the screen that
        // was open before the shop.
        shopBackAction = backAction;
        // LeaveShop puts back shopBackAction, so Back from the shop closes the shop and nothing
        // else.
        backAction = LeaveShop;
    }
    public void LeaveShop()
    {
        panelShop.SetActive(false);
        // Reactivates currentMenu without calling DisableAll.
        currentMenu.SetActive(true);
        // No AnimatePanel call here, so the restored menu shows up in place without sliding in.
        backAction = shopBackAction;

    }

    public void EnterSettings() {
        DisableAll();
        panelSettings.SetActive(true);
        AnimatePanel(panelSettings);
        settingsBackAction = backAction;
        backAction = LeaveSettings;
    }

    /// <summary>
    /// Unlike LeaveShop, this clears every panel and slides the remembered menu back in.
    /// </summary>
    public void LeaveSettings() {
        DisableAll();
        currentMenu.SetActive(true);
        AnimatePanel(currentMenu);
        backAction = settingsBackAction;
    }

    public void EnterLevels() {

        
        DisableAll();
        PrepareLevelSelection();
        panelLevels.SetActive(true);
        AnimatePanel(panelLevels);
        currentMenu = panelLevels;
        backAction = BackFromLevels;
    }

    /// <summary>
    /// Where Back leads depends on game state. A running game goes to the pause panel, and a
    /// finished game goes to the win or fail summary, with a banner ad. Outside a game, a
    /// multiplayer session goes back to ride selection (clearing the flag) and any other case goes
    /// to the mode menu.
    /// </summary>
    public void BackFromLevels() 
    {

        DisableAll();

		if(SingletonBehaviour<GameManager>.instance.inGame)
		{
			if(!SingletonBehaviour<GameManager>.instance.gameEnded)
			{
				currentMenu = panelPause;
				panelPause.SetActive (true);
				AnimatePanel(panelPause);
				backAction = Resume;
			}
			else
			{
				if(SingletonBehaviour<GameManager>.instance.win)
				{
					currentMenu = panelSummary;
					panelSummary.SetActive (true);   
                    SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.Banner);
					AnimatePanel(panelSummary);
				}
				else
				{
					currentMenu = panelSummaryFailed;
					panelSummaryFailed.SetActive (true);
                    SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.Banner);
					AnimatePanel(panelSummaryFailed);
				}
			}
		}
		else
		{
            if (multiplayerGame)
            {
                EnterChooseRide();
                multiplayerGame = false;
            }
            else
            {
                EnterChooseMode();
            }
		}
    }

    /// <summary>
    /// Clears backAction so Back is ignored until OnGameStart sets Pause or ShowUnlockLevel sets
    /// its own close action.
    /// </summary>
    public void SelectLevel()
    {
        backAction = null;
        var anchor = UICamera.selectedObject;
       // The level number is the index of the tile whose root is the clicked object; the clicked
       // object has to be a tile root from levelGrid for this to match.
       var levelNumber = levels.IndexOf(levels.Where(i => i.parent == anchor).FirstOrDefault());


        // 1 marks an unlocked level for the selected car; any other value sends the player to the
        // unlock offer.
        if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][levelNumber] == 1)
        {
            SingletonBehaviour<GameManager>.instance.currentLevel = levelNumber;


            if (multiplayerGame)
            {
            }
            else
            {
                
                panelLevels.SetActive(false);
                SingletonBehaviour<GameManager>.instance.StartGame();
            }

            
        }
        else
        {
            ShowUnlockLevel(levelNumber);
        }
    }

    /// <summary>
    /// Moves to the following level, or replays the current one if it is already the last. For
    /// example, with levels = 10: currentLevel 4 gives 5, and currentLevel 9 gives 9.
    /// </summary>
    public void NextLevel()
    {
        int nextLevel = 1;

        if (SingletonBehaviour<GameManager>.instance.currentLevel < SingletonBehaviour<GameManager>.instance.levels - 1)
        {
            nextLevel = SingletonBehaviour<GameManager>.instance.currentLevel + 1;
        }else
        {
            nextLevel =  SingletonBehaviour<GameManager>.instance.currentLevel;
        }


        // A locked next level opens the unlock offer rather than starting it; after a successful
        // unlock, RewardVideos calls this again.
        if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][nextLevel] == 1)
        {
            SingletonBehaviour<GameManager>.instance.currentLevel = nextLevel;
            DisableAll();
            SingletonBehaviour<GameManager>.instance.StartGame();
        }
        else
        {
            ShowUnlockLevel(nextLevel);
        }
    }



    public void UnlockAllLevel()
    {

        ShowVideoPanel(RewardType.LEVELALL);
    }


    /// <summary>
    /// Shows the unlock offer on top of whatever is visible. rewardValue keeps level - 1 and
    /// RewardVideos unlocks rewardValue + 1, so for level 7 the label reads "7", rewardValue is 6
    /// and UnlockLevel(7) is called.
    /// </summary>
    void ShowUnlockLevel(int level)
    {
        levelsToUnlock.text = (level).ToString();
        currentRewardType = RewardType.LEVEL;
        rewardValue = level - 1;
        panelUnlockLevel.SetActive(true);
        backAction = CloseUnlockLevel;
    }

    public void CloseUnlockLevel()
    {
        panelUnlockLevel.SetActive(false);
        EnterLevels();
    }

    /// <summary>
    /// Refreshes every tile for the selected car: a locked tile shows its lock and hides its label,
    /// and an unlocked tile shows its score and lights stars by count.
    /// </summary>
    public void PrepareLevelSelection()
    {
        for (int i = 0; i < levels.Count; i++)
        {
            // The label is hidden first and shown again only for unlocked levels, so a tile that
            // became locked again after a car change does not keep it.
            levels[i].parent.transform.Find("Label").gameObject.SetActive(false);

            if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][i] == 1)
            {
                levels[i].lockSprite.SetActive(false);
                levels[i].parent.transform.Find("Label").gameObject.SetActive(true);
                levels[i].score.text = SingletonBehaviour<GameManager>.instance.levelScores[SingletonBehaviour<GameManager>.instance.selectedCar][i].ToString();

                for (int j = 0; j < levels[i].stars.Count; j++)
                {
                    // Star j is lit when the level's star count is greater than j; with 2 stars
                    // earned out of 3 sprites, stars 0 and 1 are on and star 2 is off.
                    if (SingletonBehaviour<GameManager>.instance.levelStars[SingletonBehaviour<GameManager>.instance.selectedCar][i] > j)
                    {
                        levels[i].stars[j].enabled = true;
                    }
                    else
                    {
                        levels[i].stars[j].enabled = false;
                    }
                }
            }
            else
            {
                levels[i].lockSprite.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pause and Resume set backAction to each other, so Back toggles between playing and the pause
    /// panel.
    /// </summary>
    public void Pause() {
        SingletonBehaviour<GameManager>.instance.Pause();
        currentMenu = panelPause;
        panelGame.SetActive(false);
        panelPause.SetActive(true);
        AnimatePanel(panelPause);
        backAction = Resume;
    }

    public void Resume() {
        SingletonBehaviour<GameManager>.instance.Resume();
        panelPause.SetActive(false);
        panelGame.SetActive(true);
        backAction = Pause;

    }

    public void EndMultiplayerGame()
    {
        multiplayerGame = false;
        backAction = null;
    }

    public void LoadMainMenu() {
        backAction = null;

            SingletonBehaviour<GameManager>.instance.inGame = false;
            DisableAll();
            EnterChooseRide();
        
    }

    /// <summary>
    /// During a multiplayer game this only clears backAction; otherwise it restarts the current
    /// level with the same currentLevel.
    /// </summary>
    public void Retry() {
        backAction = null;
        if(SingletonBehaviour<GameManager>.instance.inGame && multiplayerGame)
        {
            return;
        }

        DisableAll();
            SingletonBehaviour<GameManager>.instance.StartGame();
    }


    /// <summary>
    /// Handler for GameManager.OnGameEnd. A won tutorial (level 0) shows the tutorial's end screen
    /// instead of a summary. Outside multiplayer, a win fills and shows panelSummary and a loss
    /// fills and shows panelSummaryFailed, each with a banner ad. backAction is cleared, so Back
    /// does nothing on these screens.
    /// </summary>
    public void GameOver(bool win){
        
        

        panelGame.SetActive(false);

        panelContinue.SetActive(false);
        backAction = null;

		if (SingletonBehaviour<GameManager>.instance.currentLevel == 0 && win) {
			panelTutorial.SetActive (true);
			panelTutorial.GetComponent<TutorialController> ().ShowTutorialEnd ();
			return;
		}



        if(multiplayerGame)
        {
            
            
        }else
        {

            if (win)
            {
                currentMenu = panelSummary;
                summaryScore.text = SingletonBehaviour<GameManager>.instance.levelScores[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel].ToString();
                // Times are stored in seconds and shown as mm:ss from the TimeSpan's Minutes and
                // Seconds parts; 125 s becomes "02:05".
                summaryBestTime.text = TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel]).Minutes.ToString("00") + ":" + TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel]).Seconds.ToString("00");
                summaryTime.text = TimeSpan.FromSeconds(timer.guiTime).Minutes.ToString("00") + ":" + TimeSpan.FromSeconds(timer.guiTime).Seconds.ToString("00");
                summaryTargetTime.text = TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel]).Minutes.ToString("00") + ":" + TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel]).Seconds.ToString("00");
                summaryLevel.text = "MISSION " + SingletonBehaviour<GameManager>.instance.currentLevel;

                foreach (var item in summaryStars)
                {
                    item.enabled = true;
                }

                // All stars are turned on, then those from index timer.score onward are turned
                // off; a score of 2 with 3 sprites leaves two stars lit, and a score at or above
                // the array length leaves all of them lit.
                for (int i = timer.score; i < summaryStars.Length; i++)
                {
                    summaryStars[i].enabled = false;
                }


                panelSummary.SetActive(true);


                SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.Banner);
                AnimatePanel(panelSummary);
            }
            else
            {
                currentMenu = panelSummaryFailed;
                summaryFailedBestTime.text = TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel]).Minutes.ToString("00") + ":" + TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel]).Seconds.ToString("00");

                summaryFailedTargetTime.text = TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel]).Minutes.ToString("00") + ":" + TimeSpan.FromSeconds(SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel]).Seconds.ToString("00");
                summaryFailedLevel.text = "MISSION " + SingletonBehaviour<GameManager>.instance.currentLevel;

                panelSummaryFailed.SetActive(true);
                SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.Banner);
                AnimatePanel(panelSummaryFailed);
            }
        }
    }


    /// <summary>
    /// Level 0 is labelled "Tutorial" with no big banner; other levels show a two-digit number
    /// (level 3 gives "LEVEL 03") and hide the big banner after 2.5 s.
    /// </summary>
    void ShowLevel()
    {
        if (SingletonBehaviour<GameManager>.instance.currentLevel == 0)
        {
            bigLevel.transform.parent.gameObject.SetActive(false);
            smallLevel.text = "Tutorial";
        }
        else
        {
            bigLevel.transform.parent.gameObject.SetActive(true);
            smallLevel.text = "LEVEL " + SingletonBehaviour<GameManager>.instance.currentLevel.ToString("00");
            bigLevel.text = "LEVEL " + SingletonBehaviour<GameManager>.instance.currentLevel.ToString("00");
            // Invoke counts scaled time, so the banner stays up longer if Time.timeScale is 0
            // meanwhile.
            Invoke("DelayedLevelHide", 2.5f);
        }
    }

    void DelayedLevelHide()
    {
        bigLevel.transform.parent.gameObject.SetActive(false);
    }


	/// <summary>
	/// Handler for GameManager.OnGameStart: clears every menu, shows the in-game HUD and level
	/// banner, adds the tutorial overlay on level 0, and makes Back pause the game.
	/// </summary>
	void OnGameStart() {

       

        DisableAll();
        ShowLevel();
        backAction = Pause;
		panelGame.SetActive (true);

		if (SingletonBehaviour<GameManager>.instance.currentLevel == 0) {
			panelTutorial.SetActive (true);
		}

		DisableProgressBar ();

    }

    public void RestorePruchases()
    {
        SingletonBehaviour<ShopController>.instance.RestorePurchases();
    }

    /// <summary>
    /// continueAd records whether the failed video was offered for a continue, so
    /// CloseVideoNotAvailable knows which panel to bring back.
    /// </summary>
    public void VideoNotAvailable(bool continueAd = false)
    {
        adForContinue = continueAd;

        panelAdNotAvailable.SetActive(true);
        panelBuyContinue.SetActive(false);
        panelUnlockLevel.SetActive(false);
        backAction = CloseVideoNotAvailable;
    }

    public void CloseVideoNotAvailable()
    {
        panelAdNotAvailable.SetActive(false);

        if (adForContinue)
        {
            backAction = CloseBuyProtections;
            panelBuyContinue.SetActive(true);
        }
        else
        {
            backAction = CloseUnlockLevel;
            panelUnlockLevel.SetActive(true);
        }

        adForContinue = false;
    }


    public void ShowMoreGames()
    {
        panelMoreGames.SetActive(true);
    }

    public void CloseMoreGames()
    {
        panelMoreGames.SetActive(false);
    }


    public void SharingReplay()
    {
    }

    

    public void ShowReplay()
    {
    }

    public void UpdateCrateCounter(int amount , int totalAmount)
    {
        // Both counts are padded to two digits, so 3 of 10 shows "03/10".
        crateCounter.text = amount.ToString("00") + "/" + totalAmount.ToString("00");
    }

    /// <summary>
    /// Handler for GameManager.OnShowContinue after a crash. Baby mode or a bought protection
    /// resumes at once. Otherwise the game is frozen with Time.timeScale = 0 and the vehicle is
    /// muted until ResumeFromContinue sets the scale back to 1.
    /// </summary>
    public void ShowContinue()
    {
         if (SingletonBehaviour<GameManager>.instance.selectedMode == GameManager.GameModes.baby || 
            SingletonBehaviour<GameManager>.instance.crashProtectionBought)
        {
            SingletonBehaviour<GameManager>.instance.ResumeFromContinue();
            return;
        }

        backAction = null;

        SingletonBehaviour<VehicleManager>.instance.currentVehicle.SoundOff();

        Time.timeScale = 0;
		// -1 is the unlimited value, so the label shows "unlimited" for it or for a bought
		// protection and the plain count otherwise.
		protectionsFromGameModeLabel.text = (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode == -1 ||
            SingletonBehaviour<GameManager>.instance.crashProtectionBought) ? "unlimited" : SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode.ToString();

        panelGame.SetActive(false);
        // 0 left offers a video panel, a positive count is used up at once, and -1 (unlimited)
        // resumes without spending one.
        if (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode == 0)
        {
            ShowVideoPanel(RewardType.PROTECTIONS);
        }else if(SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode > 0)
        {
            UseContinue();
        }else
        {
            SingletonBehaviour<GameManager>.instance.ResumeFromContinue();
        }
    }

    public void CancelContinue()
    {
        Debug.Log("gameover");
        SingletonBehaviour<GameManager>.instance.GameOver(false);
    }

    /// <summary>
    /// Spends one protection when the mode still has some and saves the new count under
    /// "ProtectionFromMode" plus the mode name, so it persists. With none left and none bought, it
    /// offers the protection video.
    /// </summary>
    public void UseContinue()
    {
        if (SingletonBehaviour<GameManager>.instance.selectedMode == GameManager.GameModes.baby ||
           SingletonBehaviour<GameManager>.instance.crashProtectionBought)
        {
            SingletonBehaviour<GameManager>.instance.ResumeFromContinue();
        }else
        {
            if (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode > 0)
            {
                --SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode;
                // The key joins the selectedMode enum value as text, so each game mode keeps its
                // own protection count.
                PlayerPrefs.SetInt("ProtectionFromMode" + SingletonBehaviour<GameManager>.instance.selectedMode, SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode);
                SingletonBehaviour<GameManager>.instance.ResumeFromContinue();
            }else
            {
                if (SingletonBehaviour<GameManager>.instance.crashProtectionBought)
                {
                    SingletonBehaviour<GameManager>.instance.ResumeFromContinue();
                }else
                {
                    ShowBuyProtections();
                }
                
            }
        }
    }

    /// <summary>
    /// Opens a native dialog with the protection product's title and description taken from
    /// PluginsConfiguration. The listener calls clearEvents on the dispatcher, which removes every
    /// listener once the dialog completes.
    /// </summary>
    public void BuyProtections()
    {

        MobileNativeDialog dialog = new MobileNativeDialog(PluginsConfiguration.shopProductsTitle[PluginsConfiguration.ShopItems.protection], PluginsConfiguration.shopProductsDescription[PluginsConfiguration.ShopItems.protection]);
        dialog.addEventListener("complete", (e) =>
        {
            e.dispatcher.clearEvents();

            switch ((MNDialogResult)e.data)
            {
                case MNDialogResult.YES:
                    break;
                case MNDialogResult.NO:
                    Debug.Log("Nobuttonpressed");
                    break;
            }
        });
    }

    void ShowBuyProtections()
    {
        ShowVideoPanel(RewardType.PROTECTIONS);
    }

    /// <summary>
    /// Reruns ShowContinue so the protection count is checked again after the buy panel closes.
    /// </summary>
    public void CloseBuyProtections()
    {
        backAction = null;
        panelBuyContinue.SetActive(false);
        ShowContinue();
    }

    public void ShowAdForContinue()
    {
    }

    /// <summary>
    /// Handler for GameManager.OnResumeFromContinue. The vehicle is stopped before its own resume
    /// call, and Time.timeScale goes back to 1 to undo the freeze from ShowContinue before the HUD
    /// and sound return.
    /// </summary>
    public void ResumeFromContinue()
    {
        SingletonBehaviour<VehicleManager>.instance.currentVehicle.Stop();
        SingletonBehaviour<VehicleManager>.instance.currentVehicle.ResumeFromContinue();
        Time.timeScale = 1;
        panelContinue.SetActive(false);
        panelBuyContinue.SetActive(false);
        panelGame.SetActive(true);
        SingletonBehaviour<VehicleManager>.instance.currentVehicle.SoundOn();
        backAction = Pause;
    }


    /// <summary>
    /// Opened from the pause panel. It always starts at page 0, and CloseHelp returns to the pause
    /// panel.
    /// </summary>
    public void OpenHelp()
    {

        backAction = CloseHelp;
        panelPause.SetActive(false);
        helpIdx = 0;
        panelsHelp[helpIdx].SetActive(true);
        AnimatePanel(panelsHelp[helpIdx]);
    }

    public void HelpNextPage()
    {
        panelsHelp[helpIdx].SetActive(false);
        // Forward wraps to the first page; with 3 pages, index 2 becomes 0.
        helpIdx = helpIdx == panelsHelp.Length - 1 ? 0 : helpIdx + 1;
        panelsHelp[helpIdx].SetActive(true);
        AnimatePanel(panelsHelp[helpIdx]);
    }


    public void HelpPreviousPage()
    {
        panelsHelp[helpIdx].SetActive(false);
        // Backward wraps to the last page; with 3 pages, index 0 becomes 2.
        helpIdx = helpIdx == 0 ? panelsHelp.Length - 1 : helpIdx - 1;
        panelsHelp[helpIdx].SetActive(true);
        AnimatePanel(panelsHelp[helpIdx]);
    }

    public void CloseHelp()
    {
        panelsHelp[helpIdx].SetActive(false);
        panelPause.SetActive(true);
        AnimatePanel(panelPause);
        backAction = Resume;
    }


    public void SensitivityUp()
    {

        
        // Sensitivity stays within 0 to 10: each step moves it by one and a step at the limit is
        // ignored.
        if(SingletonBehaviour<GameManager>.instance.settings.sensitivity < 10)
        {
            SingletonBehaviour<GameManager>.instance.settings.sensitivity++;

            UpdateSensitivityGrid();
        }
    }




    public void SensitivityDown()
    {
        if (SingletonBehaviour<GameManager>.instance.settings.sensitivity > 0)
        {
            SingletonBehaviour<GameManager>.instance.settings.sensitivity--;

            UpdateSensitivityGrid();
        }
    }

    void UpdateSensitivityGrid()
    {
    }



    /// <summary>
    /// level is a 0 to 1 fraction used as both the bar's fill and the percentage text, which is
    /// truncated: 0.876 shows "87%".
    /// </summary>
    public void UpdateProgressBar(float level, float currentSpeed, bool engineOn)
    {
        progressBar.SetActive(true);
        progressBarValue.fillAmount = level;

        parkingAcc.text = ((int)(level * 100f)).ToString() + "%";

        if (engineOn)
        {
            parkingEngineWarning.enabled = true;
        }
        else
        {
            parkingEngineWarning.enabled = false;
        }


    }

    public void DisableProgressBar()
    {
        progressBar.SetActive(false);
    }


    public void UpdateRank(int rank)
    {
        foreach(var item in worldRanks)
        {
            item.text = rank.ToString();
        }
    }


    public void OpenLeaderboards()
    {
    }

    public void SelectMultiplayerGame()
    {
    }

    /// <summary>
    /// The credit handler is added on enable and removed on disable, so ad rewards reach
    /// RewardVideos only while this object is active.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("OnEnable");
        AdsManager.OnAdCredited += RVAdCredited;
       
    }

       

    private void HandleonRVShowFailEvent(string obj)
    {
        MobileNativeMessage message = new MobileNativeMessage("NOT AVAILABLE", "Sorry, there are no videos to view in your location.");
    }

    private void OnDisable()
    {
        AdsManager.OnAdCredited -= RVAdCredited;
    }

    
    void RVInitSuccess(Dictionary<string, object> dict)
    {
        Debug.Log("RVInitSuccess");
    }

    void RVInitFail(string description)
    {
        Debug.Log("RVInitFail " + description);
    }

    void RVNoMoreOffersEvent()
    {
        Debug.Log("RVNoMoreOffers");
    }

    /// <summary>
    /// The credit count is only logged; what is granted depends on currentRewardType and
    /// rewardValue.
    /// </summary>
    void RVAdCredited(int credits)
    {
        Debug.Log("Rewarded the user with " + credits + " Credits");
        RewardVideos();
    }

    void RVDidClose()
    {
    }

    /// <summary>
    /// Closing the protection offer while the mode has 0 protections and none bought ends the run
    /// as a loss through CancelContinue. Closing a level offer refreshes the level tiles.
    /// </summary>
    public void CloseVideoPanels()
    {
        panelVideoUnlockCars.SetActive(false);
        panelVideoAddProtection.SetActive(false);
        panelVideoUnlockLevels.SetActive(false);

        if (currentRewardType == RewardType.PROTECTIONS && SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode == 0 && !SingletonBehaviour<GameManager>.instance.crashProtectionBought)
        {
            CancelContinue();
        }


        if (currentRewardType == RewardType.LEVEL)
        {
            PrepareLevelSelection();
        }
    }

    /// <summary>
    /// Stops the on-panel countdown clock first, then requests the protection reward ad placement
    /// whatever currentRewardType currently holds.
    /// </summary>
    public void PlayVideo()
    {
        StopCountClock();
        SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.RewardProtection);
    }


    /// <summary>
    /// Stores the reward type for RewardVideos before acting. CAR requests its ad straight away,
    /// LEVEL and LEVELALL open the store prompt for their products, and PROTECTIONS shows the video
    /// panel with a reward of 3. The LEVEL case keeps the rewardValue set by ShowUnlockLevel.
    /// </summary>
    public void ShowVideoPanel(RewardType type)
    {
        currentRewardType = type;

        switch (type)
        {
            case RewardType.CAR:
                SingletonBehaviour<AdsManager>.instance.ShowAd(AdsManager.AdPlacement.RewardUnlockCar1);
                break;
            case RewardType.LEVEL:
                new ShopButtons() { product = PluginsConfiguration.ShopItems.unlockLevel }.PromtProduct();
                break;
            case RewardType.LEVELALL:
                new ShopButtons() { product = PluginsConfiguration.ShopItems.unlockAllLevels }.PromtProduct();
                break;
            case RewardType.PROTECTIONS:
                panelVideoAddProtection.SetActive(true);
                    rewardValue = 3;
                break;
        }
    }

    /// <summary>
    /// Grants the pending reward after an ad credit. For LEVEL, when the levels panel is not open
    /// (the offer came from a summary screen), NextLevel is called again and now finds the level
    /// unlocked. For PROTECTIONS, 0 + 3 gives 3, ShowContinue then goes through UseContinue, which
    /// spends one, saves 2 and resumes.
    /// </summary>
    private void RewardVideos()
    {
        switch (currentRewardType)
        {
            case RewardType.LEVEL:
                SingletonBehaviour<GameManager>.instance.UnlockLevel(rewardValue+1);
                panelVideoUnlockLevels.SetActive(false);

                if(!panelLevels.activeSelf)
                {
                    NextLevel();
                }

                PrepareLevelSelection();
                break;
            case RewardType.CAR:
                // Marks the car unlocked and saves the whole array to PlayerPrefs so the unlock
                // lasts between sessions.
                SingletonBehaviour<GameManager>.instance.unlockedCars[rewardValue] = 1;

                PlayerPrefsX.SetIntArray("UnlockedCars",SingletonBehaviour<GameManager>.instance.unlockedCars);
                panelVideoUnlockCars.SetActive(false);
                // Turning the ride panel off and on again makes its components run OnDisable and
                // OnEnable, which lets them redraw with the newly unlocked car.
                panelChooseRide.SetActive(false);
                panelChooseRide.SetActive(true);

                break;

            case RewardType.PROTECTIONS:
                SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode += rewardValue;
                protectionsFromGameModeLabel.text = (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode == -1 ||
            SingletonBehaviour<GameManager>.instance.crashProtectionBought) ? "unlimited" : SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode.ToString();
                PlayerPrefs.SetInt("ProtectionFromMode" + SingletonBehaviour<GameManager>.instance.selectedMode, SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode);
                panelVideoAddProtection.SetActive(false);

                if (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode > 0)
                {
                    ShowContinue();
                }
                break;

        } 
    }

	
	/// <summary>
	/// Sends "StopCount" to the scene object named "Clock" only while the protection video panel is
	/// visible, because that countdown belongs to that panel.
	/// </summary>
	public void StopCountClock()
	{
		if (SingletonBehaviour<GUIController>.instance.panelVideoAddProtection.activeSelf)
		{
			GameObject.Find ("Clock").SendMessage ("StopCount");
		}
	}


    /// <summary>
    /// Holds one level tile's parts as found in Start: the tile root (matched against clicks), its
    /// lock icon, its score label and its stars ordered by name.
    /// </summary>
    internal class Level
    {
        public GameObject parent;
        public GameObject lockSprite;
        public UILabel score;
        public List<UISprite> stars = new List<UISprite>();
    }

    public enum RewardType { LEVEL, LEVELALL, CAR , PROTECTIONS}
}
