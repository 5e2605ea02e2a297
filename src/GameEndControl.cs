/*
 * Drives the end-of-level result screen. On Start it reads the current LevelManager and sets the
 * success or failure title, buttons and bonus labels. It then queues the organ bonus entries and
 * runs either a tutorial branch or the regular follow-ups: XP, level-up, rating and upgrade
 * prompts. Each frame the total label counts from displayedScore up to targetScore by scoreStep;
 * ShowInfo, GetNext1/GetNext2, AddTarget and DoubleReward raise targetScore and reset the step.
 * Bonus entries are taken in order through the shared rewardIndex, and the delayed dialog
 * coroutines set isBusy so the button handlers ignore clicks until they finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GameEndControl : MonoBehaviour
{
    public UILabel UITotalScoreLabel;
    public UILabel UIObjectiveLabel;
    public UILabel UIResoultTitleLabel;
    public GameObject UINextObject;
    public GameObject UIWeaponStoreObject;
    public GameObject UIRetryObject;
    public UIButton uiretryButton;

    /// <summary>
    /// Filled from animaNumLabel1 and animaNumLabel2 in PlayAnim; only element 0 of each array gets
    /// the onFinished callback that pulls the next bonus entry.
    /// </summary>
    UITweener[] secondTweeners, firstTweeners;
    bool showHelpUI, isBusy;
    /// <summary>
    /// rewardIndex is the next unshown bonus entry and is shared by both labels, so they take
    /// alternate entries; scoreStep is the amount UpdateNum adds per frame.
    /// </summary>
    int rewardIndex, targetScore, scoreStep;
    LevelManager currentLevelManager;
    /// <summary>
    /// Parallel lists where rewardTexts[i] is the caption for rewardValues[i]; GetNext1/GetNext2
    /// bound-check only rewardTexts.Count, so both lists must keep the same length.
    /// </summary>
    List<int> rewardValues = new List<int>();
    List<string> rewardTexts = new List<string>();
    /// <summary>
    /// The value currently shown on UITotalScoreLabel; UpdateNum moves it toward targetScore.
    /// </summary>
    int displayedScore;
    float retryTime = -1;
    /// <summary>
    /// Reused on every frame the score changes, so the label text is built without allocating a new
    /// builder each time.
    /// </summary>
    StringBuilder scoreBuilder = new StringBuilder(128);
    public ParticleSystem rewardParticleSystem;
    public UILabel animaNumLabel1;
    public UILabel animaNumLabel2;
    public UILabel OrganBonusLabel;
    public UILabel QualityBonusLabel;
    public GameObject DoubleBtn;
    public Player player;

    /// <summary>
    /// Waits delay seconds, adds reward, then recomputes the step so the remaining gap closes in
    /// about 30 frames: target 500 and displayed 200 gives step 10; any gap under 30 gives step 1.
    /// </summary>
    IEnumerator AddTarget(float delay, int reward)
    {
        yield return new WaitForSeconds(delay);
        targetScore += reward;
        scoreStep = Mathf.Max((targetScore - displayedScore) / 30, 1);
    }

    public void ClickContinueButton()
    {
        // Ignores the click while one of the WaitTime coroutines has isBusy set.
        if (isBusy)
            return;
        SingletonDontDestoryUnity<GameManger>.Instance.SetNext();
    }

    public void ClickExitButton()
    {
        if (isBusy)
            return;
        SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein(MenuUIManager.UIState.ShowMissionState);
    }

    public void ClickRetryButton()
    {
        if (isBusy)
            return;
        
        LevelManager levelManager;
        levelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        // UsePlayerEnergy is called with true first, and only when that returns true is it called
        // again with false below; otherwise the energy purchase is opened and an empty-energy
        // event is logged with the player level.
        if (PlayerDataManager.UsePlayerEnergy(levelManager.CurrentLevelData.energyCost, true))
        {
            retryTime = Time.realtimeSinceStartup + 1.5f;
            // The retry button is disabled and greyed one frame later by NextFrame, so it cannot
            // be pressed again during the one-second wait before RetryGame.
            SingletonUnity<GameInUIManager>.Instance.SetClickEnable();
            StartCoroutine(NextFrame());
            PlayerDataManager.UsePlayerEnergy(levelManager.CurrentLevelData.energyCost, false);
            SingletonDontDestoryUnity<GameManger>.Instance.SetGameStateNone();
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
            // Invoke finds RetryGame by its string name, so renaming that method silently stops
            // the retry.
            Invoke("RetryGame", 1);

        }
        else
        {
            SingletonUnity<UITopMenu>.Instance.ClickBuyEnergy();
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_ENERGYEMPTY, PlayerDataManager.GetPlayerLevel().ToString());
        }
    }
    /// <summary>
    /// Empty handler, added to GameInUIManager.EnterState in OnEnable and removed in OnDisable.
    /// </summary>
    void EnterState(GameInUIManager.State state)
    {
    }
    /// <summary>
    /// The no-argument overload is the callback added to the first tweener's onFinished, so each
    /// finished label animation shows the next entry with no extra delay.
    /// </summary>
    public void GetNext1()
    {
        GetNext1(0);
    }
    /// <summary>
    /// If entries remain, shows the next caption on label 1 and adds its value to targetScore now
    /// or, with a positive delay, through AddTarget. It replays the tweeners and advances the
    /// index; once entries run out nothing plays, which ends the chain. With zero delay scoreStep
    /// is not recomputed here.
    /// </summary>
    void GetNext1(float delay)
    {
        if (rewardIndex < rewardTexts.Count)
        {
            animaNumLabel1.text = rewardTexts[rewardIndex];
            if (delay > 0f)
            {
                StartCoroutine(AddTarget(delay, rewardValues[rewardIndex]));
            }
            else
            {
                targetScore += rewardValues[rewardIndex];
            }
            PlayTweener(firstTweeners, delay);
            rewardIndex++;
        }
    }
    public void GetNext2()
    {
        GetNext2(0f);
    }
    /// <summary>
    /// Same as GetNext1(float) but for label 2 and its tweeners; both read and advance the same
    /// rewardIndex.
    /// </summary>
    void GetNext2(float delay)
    {
        if (rewardIndex < rewardTexts.Count)
        {
            animaNumLabel2.text = rewardTexts[rewardIndex];
            if (delay > 0f)
            {
                StartCoroutine(AddTarget(delay, rewardValues[rewardIndex]));
            }
            else
            {
                targetScore += rewardValues[rewardIndex];
            }
            PlayTweener(secondTweeners, delay);
            rewardIndex++;
        }
    }
    void InitNoUseInfo(LevelData levelData)
    {
    }

    /// <summary>
    /// Runs one frame after the retry click, disables the button component and tints its child
    /// sprite grey at 0.2 alpha.
    /// </summary>
    private IEnumerator NextFrame()
    {
        yield return null;
        uiretryButton.enabled = false;
        uiretryButton.GetComponentInChildren<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
    }
    void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            // A new delegate instance still removes the one added in OnEnable, because delegate
            // equality compares target and method; both handlers do nothing when no
            // GameInUIManager instance exists.
            uiManager.EnterState = (Action<GameInUIManager.State>)Delegate.Remove(uiManager.EnterState, new Action<GameInUIManager.State>(EnterState));
        }
    }
    void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (Action<GameInUIManager.State>)Delegate.Combine(uiManager.EnterState, new Action<GameInUIManager.State>(EnterState));
        }
    }
    
    /// <summary>
    /// With two or more entries, label 1 starts after delay and label 2 after delay + 0.6 s, each
    /// then re-triggering itself on finish. With heart, brain and lung entries, label 1 shows
    /// heart, label 2 shows brain, and whichever label finishes first shows lung. With one entry
    /// only label 1 plays once, with no callback; with none, nothing plays.
    /// </summary>
    void PlayAnim(float delay)
    {
        if (rewardValues.Count > 1)
        {
            firstTweeners = animaNumLabel1.GetComponents<UITweener>();
            EventDelegate.Add(firstTweeners[0].onFinished, new EventDelegate.Callback(GetNext1));
            GetNext1(delay);
            secondTweeners = animaNumLabel2.GetComponents<UITweener>();
            EventDelegate.Add(secondTweeners[0].onFinished, new EventDelegate.Callback(GetNext2));
            GetNext2(delay + 0.6f);
        }
        else
        {
            if (rewardValues.Count > 0)
            {
                firstTweeners = animaNumLabel1.GetComponents<UITweener>();
                GetNext1(delay);
            }
        }
    }
        

    /// <summary>
    /// A positive delay is used as given, while zero or less becomes 0.05 s; ResetToBeginning lets
    /// an already finished tween play again from its start.
    /// </summary>
    public void PlayTweener(UITweener[] tweeners, float delay)
    {
        for (int i = 0; i < tweeners.Length; i++)
        {
            if (delay > 0)
            {
                tweeners[i].delay = delay;
            }
            else
            {
                tweeners[i].delay = 0.05f;
            }
            tweeners[i].ResetToBeginning();
            tweeners[i].PlayForward();
        }
    }
    /// <summary>
    /// Unloads resources, stores the current level's scene as NextSceneName, logs a retry event
    /// with the mission mode, then loads the scene named Empty.
    /// </summary>
    public void RetryGame()
    {
        GameManger gameManager;
        gameManager = SingletonDontDestoryUnity<GameManger>.Instance;
        gameManager.UnloadResources();
        LevelManager levelManager;
        levelManager = gameManager.LevelManager;
        gameManager.NextSceneName = levelManager.CurrentLevelData.ScenceName;
        gameManager.FlurrySend(GameManger.EVENT_LEVEL, "level_fail_retry", levelManager.CurrentLevelData.missionMode.ToString());
        Application.LoadLevel("Empty");
    }
    public void ShowInfo()
    {
        // Any level state other than Normal is shown as a failure, with a red title, Retry shown
        // and Next hidden.
        if (currentLevelManager.CurrentLeveState != LevelManager.LevelState.Normal)
        {
            UIResoultTitleLabel.text = LocalizationText.GetLocalizeTextByKey("MissionFail");
            UIResoultTitleLabel.gradientTop = Color.red;
            UINextObject.SetActive(false);
            UIRetryObject.SetActive(true);

        }
        else
        {
            UIResoultTitleLabel.text = LocalizationText.GetLocalizeTextByKey("MissionComplete");
            UIResoultTitleLabel.gradientTop = Color.green;
            UINextObject.SetActive(true);
            UIRetryObject.SetActive(false);
        }
        // GetReward is called before the individual reward getters below are read.
        currentLevelManager.GetReward();
        QualityBonusLabel.text = currentLevelManager.GetQualityReward().ToString();
        // The organ label shows heart + brain + lung together, even when some of them are zero.
        OrganBonusLabel.text = (currentLevelManager.GetHeartReward() + currentLevelManager.GetBrainReward() + currentLevelManager.GetLungReward()).ToString();
        // Both values start at the level reward, so nothing counts yet. For example, level 100,
        // heart 50, quality 20: quality is added at once, so the label counts to 120 at step 1.
        // After 1.2 s AddTarget adds heart and recomputes the step, and the label reaches 170.
        displayedScore = targetScore = currentLevelManager.GetLevelReward();
        UITotalScoreLabel.text = this.displayedScore.ToString();
        UIObjectiveLabel.text = StringUtil.GetObjectInfoStr(currentLevelManager);
        rewardTexts.Clear();
        rewardValues.Clear();
        // Only positive bonuses become entries, in heart, brain, lung order, so the lists hold
        // zero to three items.
        if (currentLevelManager.GetHeartReward() > 0)
        {
            rewardTexts.Add("+ " + currentLevelManager.GetHeartReward().ToString() + LocalizationText.GetLocalizeTextByKey("HeartBonus"));
            rewardValues.Add(currentLevelManager.GetHeartReward());
        }
        if (currentLevelManager.GetBrainReward() > 0)
        {
            rewardTexts.Add("+ " + currentLevelManager.GetBrainReward().ToString() + LocalizationText.GetLocalizeTextByKey("BrainBonus"));
            rewardValues.Add(currentLevelManager.GetBrainReward());
        }
        if (currentLevelManager.GetLungReward() > 0)
        {
            rewardTexts.Add("+ " + currentLevelManager.GetLungReward().ToString() + LocalizationText.GetLocalizeTextByKey("LungBonus"));
            rewardValues.Add(currentLevelManager.GetLungReward());
        }
        PlayAnim(1.2f);
        targetScore += currentLevelManager.GetQualityReward();
        // Dividing the gap by 30 makes the count-up take about 30 frames, with at least 1 per
        // frame.
        scoreStep = Mathf.Max(((targetScore - displayedScore)/30),1);
    }

    void Start()
    {
        CytarenSdk.Instance.ShowInterstitial();
        DoubleBtn.SetActive(true);
        isBusy = false;
        currentLevelManager = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager;
        ShowInfo();
        SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);

        Singleton<AchievementManager>.Instance.showAchievement();


        // Every third result screen calls ShowGameInFullScreen and resets the counter to 0; the
        // rating check below skips the screen that just did this.
        PlayerDataManager.ResultScreenCount ++;
        if (PlayerDataManager.ResultScreenCount == 3)
        {
            SingletonDontDestoryUnity<GameManger>.Instance.ShowGameInFullScreen();
            PlayerDataManager.ResultScreenCount = 0;
        }
        
        // Only the first matching branch runs: truck tutorial, shot tutorial, thermal shot help
        // index, then the regular result path.
        if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.TRUCK_STATE))
        {
            // In the truck tutorial a failure highlights Retry. A win grants playerValue,
            // highlights Next and marks the truck helper, and both cases then set the top menu
            // state and the help UI flag.
            if (currentLevelManager.CurrentLeveState != LevelManager.LevelState.Normal)
            {
                SingletonUnity<GameHelperManager>.Instance.AddPanel(UIRetryObject, 14);
                SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_FAIL_STATE);
            }
            else
            {
                PlayerDataManager.AddPlayerValue(currentLevelManager.CurrentLevelData.playerValue);

                if (SingletonUnity<UITopMenu>.HasInstance)
                {
                    SingletonUnity<UITopMenu>.Instance.ShowPlayerProgress();
                }
                SingletonUnity<GameHelperManager>.Instance.AddPanel(UINextObject, 14);
                SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_WON_STATE);
                PlayerDataManager.SetGameHelper(GameHelperManager.HelpState.TRUCK_STATE);
            }
            SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.SHOT_NONE_BTN;
            SingletonUnity<GameInUIManager>.Instance.IsHelpUI = true;
        }
        else if (SingletonUnity<GameHelperManager>.Instance.GetHelperState(GameHelperManager.HelpState.SHOT_STATE))
        {
            // The shot helper is marked whatever the result. On a win, a true result from
            // AddPlayerValue starts the level-up coroutine and logs an XP event whose value is
            // region--mode--level.
            PlayerDataManager.SetGameHelper(GameHelperManager.HelpState.SHOT_STATE);
            if (currentLevelManager.CurrentLeveState == LevelManager.LevelState.Normal)
            {
                if (PlayerDataManager.AddPlayerValue(currentLevelManager.CurrentLevelData.playerValue))
                {
                    StartCoroutine(WaitTimeShowLevelUp(1f));
                    string value;
                    value = currentLevelManager.CurrentLevelData.RegionName + "--" + currentLevelManager.CurrentLevelData.missionMode + "--" + currentLevelManager.CurrentLevelData.LevelName;
                    SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_XP, "Level" + PlayerDataManager.GetPlayerLevel().ToString(), value);
                }
                if (SingletonUnity<UITopMenu>.HasInstance)
                {
                    SingletonUnity<UITopMenu>.Instance.ShowPlayerProgress();
                }
            }
            SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.NONE;
            SingletonUnity<GameInUIManager>.Instance.IsHelpUI = false;
        }
        else if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_SHOT_STATE))
        {
            // The thermal help index highlights the weapon store panel, marks the thermal helper
            // and sets shopEquip.
            showHelpUI = true;
            SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.SHOT_NONE_BTN;
            SingletonUnity<GameInUIManager>.Instance.IsHelpUI = showHelpUI;
            SingletonUnity<GameHelperManager>.Instance.AddPanel(UIWeaponStoreObject, 14);
            SingletonUnity<GameHelperManager>.Instance.ShowHelpState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GO_WEAPON_STATE);
            PlayerDataManager.SetGameHelper(GameHelperManager.HelpState.THERMAL_STATE);
            PlayerDataManager.shopEquip = true;
        }
                
        else
        {
            // On a win without a level-up, the rating prompt needs the region's LevelMode progress
            // above 4 and a non-zero screen counter. Star state 0 is tried first, and state 1 only
            // when progress is above 8; for example, progress 6 with state 0 false shows no
            // prompt.
            if (currentLevelManager.CurrentLeveState == LevelManager.LevelState.Normal)// 切关胜利
            {
                SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);
                if (PlayerDataManager.AddPlayerValue(currentLevelManager.CurrentLevelData.playerValue))
                {
                    StartCoroutine(WaitTimeShowLevelUp(1f));
                    string value;
                    value = currentLevelManager.CurrentLevelData.RegionName + "--" + currentLevelManager.CurrentLevelData.missionMode + "--" + currentLevelManager.CurrentLevelData.LevelName;
                    SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_XP, "Level" + PlayerDataManager.GetPlayerLevel().ToString(), value);
                }
                else
                {
                    if (SingletonUnity<UITopMenu>.HasInstance)
                    {
                        SingletonUnity<UITopMenu>.Instance.ShowPlayerProgress();
                    }
                    int regionProgress = PlayerDataManager.GetRegionLevelProgress(PlayerDataManager.GetCurrentRegionName() + LevelData.MissionMode.LevelMode);
                    if (regionProgress > 4 && PlayerDataManager.ResultScreenCount !=0)
                    {
                        if (PlayerDataManager.GetShowFiveStarState(0))
                        {
                            StartCoroutine(WaitTimeShowFiveStar(1f, 0));
                        }
                        else if (regionProgress > 8 && PlayerDataManager.GetShowFiveStarState(1))
                        {
                            StartCoroutine(WaitTimeShowFiveStar(1f, 1));
                        }
                    }
                }
            }
            else
            {
                //切关失败
                SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);
                // After a failure, the upgrade tips open 1.2 s later when GetGameFaiure is above
                // 1, and that coroutine then calls RemoveGameFaiure.
                if (PlayerDataManager.GetGameFaiure() > 1)
                {
                    StartCoroutine(WaitTimeShowUpgrade(1.2f));
                }
            }
        }
    }
    
    void Update()
    {
        UpdateNum();
    }

    /// <summary>
    /// Adds scoreStep once per frame and clamps at targetScore. If targetScore is below
    /// displayedScore, the clamp sets it straight to the target instead of counting down.
    /// </summary>
    void UpdateNum()
    {
        if (displayedScore != targetScore)
        {
            displayedScore += scoreStep;
            if (displayedScore > targetScore)
                displayedScore = targetScore;
            // Setting Length to 0 empties the shared builder so it can be refilled.
            scoreBuilder.Length = 0;
            scoreBuilder.Append(displayedScore);
            UITotalScoreLabel.text = scoreBuilder.ToString();
        }
    }
    public void UpgradeClickButton()
    {
        if (isBusy)
            return;
        SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein(MenuUIManager.UIState.ShopWeaponUpgradeState);
    }
    /// <summary>
    /// While isBusy is true, the continue, exit, retry, upgrade and store buttons do nothing. This
    /// keeps the player from leaving the scene during a pending dialog. This routine waits, then
    /// opens the rating prompt.
    /// </summary>
    private IEnumerator WaitTimeShowFiveStar(float delay, int starIndex)
    {
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.SHOT_NONE_BTN;
        isBusy = true;
        yield return new WaitForSeconds(delay);
        SingletonUnity<UITopMenu>.Instance.OpenFiveStarTips();
        isBusy = false;
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.NONE;
       
    }
    /// <summary>
    /// Blocks the buttons, waits delay, and opens the level-up dialog. 0.8 s later it grants full
    /// energy and the level-up reward, refreshes the shown level, and only then clears isBusy and
    /// restores the top menu state.
    /// </summary>
    private IEnumerator WaitTimeShowLevelUp(float delay)
    {
        isBusy = true;
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.SHOT_NONE_BTN;
        yield return new WaitForSeconds(delay);
        
        SingletonUnity<UITopMenu>.Instance.OpenLevelUpDialog();
        yield return new WaitForSeconds(0.8f);
        PlayerDataManager.AddFullEnergy();
        PlayerDataManager.AddPlayerLevelupReward();
        SingletonUnity<UITopMenu>.Instance.ShowPlayerLevel();
        isBusy = false;
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.NONE;
    }
    /// <summary>
    /// Opens the upgrade tips after delay and clears the failure counter before unblocking the
    /// buttons.
    /// </summary>
    private IEnumerator WaitTimeShowUpgrade(float delay)
    {
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.SHOT_NONE_BTN;
        isBusy = true;
        yield return new WaitForSeconds(delay);
        SingletonUnity<UITopMenu>.Instance.OpenUpgradeTips();
        PlayerDataManager.RemoveGameFaiure();
        isBusy = false;
        SingletonUnity<UITopMenu>.Instance.TopMenuState = UITopMenu.TopMenuGameState.NONE;
    }
    /// <summary>
    /// Leaves for the shop menu first, then marks the thermal helper only if the go-to-weapon help
    /// index is active.
    /// </summary>
    public void WeaponStore()
    {
        if (isBusy)
            return;
        SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein(MenuUIManager.UIState.ShopMenuState);
        if (SingletonUnity<GameHelperManager>.Instance.IsHelpIndexState(GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GO_WEAPON_STATE))
        {
            PlayerDataManager.SetGameHelper(GameHelperManager.HelpState.THERMAL_STATE);
        }
    }

    public void ClickDoubleReward()
    {
        // Passes DoubleReward to CytarenSdk.PlayVideo as the method for it to call.
        CytarenSdk.PlayVideo(DoubleReward);
    }

    /// <summary>
    /// Doubles the value counted so far, not targetScore. For example, displayed 300 gives target
    /// 600, step 10 and 300 coins, and the button is then hidden so it cannot be used again.
    /// </summary>
    public void DoubleReward()
    {
        targetScore = displayedScore * 2;
        scoreStep = Mathf.Max(displayedScore / 30, 1);
        PlayerDataManager.AddCoinsOne(displayedScore);
        DoubleBtn.SetActive(false);
    }
}
