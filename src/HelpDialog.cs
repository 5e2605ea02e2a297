/*
 * Fills a tutorial overlay with text and decides which of its two panels shows: guideObject with
 * GuideLabel, or tipsObject with TipsLabel. The int overload picks fixed English text by index and
 * hides the unused panel without resetting anything else, so depth, color and visibility left by
 * earlier calls carry over. The HELPINDEXSTATE overload first hides every child, then turns on one
 * panel, may move it, takes its text from LocalizationText by key, and can restart a fade tween.
 * Indices and states that have no case leave the dialog otherwise unchanged.
 */
using UnityEngine;

public class HelpDialog : MonoBehaviour
{
    public UILabel GuideLabel;
    public UILabel TipsLabel;
    /// <summary>
    /// Background object. Only the state-based overload toggles it, following its showBg argument.
    /// </summary>
    public GameObject helpBg;
    public GameObject guideObject;
    public GameObject tipsObject;
    /// <summary>
    /// Fade tween, restarted from its beginning whenever a state-based call passes bNeedTween as
    /// true. The int overload never touches it.
    /// </summary>
    public UITweener AlphaTween;

    /// <summary>
    /// Selects tutorial text by a numeric step index. Each case either hides tipsObject and writes
    /// GuideLabel, or hides guideObject and writes TipsLabel. It never activates either panel, so
    /// the written panel is only visible if it was already active. Indices 13, 14, 20, 22, 28, 29,
    /// negatives and anything above 30 match no case and change nothing.
    /// </summary>
    public void InitDialog(int index)
    {
        switch (index)
        {
            case 0:
                // Depth 12 sorts this panel below the depth 15 used by cases 1, 6, 9 and 15. Cases
                // that set no depth keep whatever an earlier call left on the UIPanel.
                GetComponent<UIPanel>().depth=12;
                NGUITools.SetActive(tipsObject, false);
                // NGUI reads the bracketed hex code as a color tag and [-] as its end, so only the
                // rank name is colored.
                GuideLabel.text = "Ok,[65ea37]Apprentice Hunter[-]. So you're ready for your upgrading trial? Bring me back your prey to prove your skills.";
                break;
            case 1:
                GetComponent<UIPanel>().depth = 15;
                NGUITools.SetActive(tipsObject, false);
                GuideLabel.text = "This is your target. Be careful, do not break its' beautiful angle.";
                break;
            case 2:
                // Multiplying Color.white by 0.5 scales every channel, alpha included, giving a
                // half-grey, half-transparent label. Cases 2, 3, 18, 19 and 30 do this, and no
                // case restores the color.
                TipsLabel.color = Color.white*0.5f;
                TipsLabel.text = "Move your finger on the screen.Try to find your target.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 3:
                TipsLabel.color = Color.white * 0.5f;
                TipsLabel.text = "Aim and shot when you are ready!";
                NGUITools.SetActive(guideObject, false);
                break;
            case 4:
                // Cases 4, 5, 7, 12 and 21 write only guide text and keep the panel depth from a
                // previous call.
                GuideLabel.text = "Oops, you almost had it! Concentrate on your target and try again!";
                NGUITools.SetActive(tipsObject, false);
                break;
            case 5:
                GuideLabel.text = "Well done. You've completed the upgrading trial. Now you may call yourself an [65ea37]Advanced Hunter[-]. Congratulations!";
                NGUITools.SetActive(tipsObject, false);
                break;
            case 6:
                GetComponent<UIPanel>().depth = 15;
                GuideLabel.text = "You could sharpen your skills by finish quest in [65ea37]Trials of Hunter[-]!";
                NGUITools.SetActive(tipsObject, false);
                break;
            case 7:
                GuideLabel.text = "Yet you need to buy a [65ea37]Rifle[-] for this mission. Let us get one from the [65ea37]Hunting Gear Store[-] now.";
                NGUITools.SetActive(tipsObject, false);
                break;
            case 8:
                // Cases 8, 9, 10, 15, 16 and 17 write tip text without touching its color, so a
                // dim color left by an earlier dimming case still applies.
                TipsLabel.text = "Tap here to enter Hunting Gear Store.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 9:
                GetComponent<UIPanel>().depth = 15;
                TipsLabel.text = "Tap here and find a suitable position.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 10:
                TipsLabel.text = "To buy a quality rifle is very important for a hunter.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 11:
                // Case 11 only hides the guide panel and keeps whatever tip text an earlier step
                // wrote.
                NGUITools.SetActive(guideObject, false);
                break;
            case 12:
                NGUITools.SetActive(tipsObject, false);
                GuideLabel.text = "That's an awesome weapon. Equip it now and finish your task!";
                break;
            case 15:
                TipsLabel.text = "Ready to roll out! Let us shoot something!";
                NGUITools.SetActive(guideObject, false);
                GetComponent<UIPanel>().depth = 15;
                break;
            case 16:
                TipsLabel.text = "Tap here and find a suitable position.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 17:
                TipsLabel.text = "Tap here to bring up your sight.It will make it easier to target the oryx.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 18:
                TipsLabel.color =Color.white*0.5f;
                TipsLabel.text = "Slide the zoom button, get a clear vision of your target.";
                NGUITools.SetActive(guideObject, false);
                break;
            case 19:
                TipsLabel.color = Color.white * 0.5f;
                TipsLabel.text = "Aim and shot when you are ready!";
                NGUITools.SetActive(guideObject, false);
                break;
            case 21:
                GuideLabel.text = "We got lots of orders from wolrdwide buyers.Finish the [65ea37]Bounty Huntings[-] if you need [65ea37]more money[-].";
                NGUITools.SetActive(tipsObject, false);
                break;
            case 23:
                NGUITools.SetActive(guideObject, false);
                TipsLabel.text = "Tap to use Thermal to spot organs of the prey.";
                break;
            case 24:
                NGUITools.SetActive(guideObject, false);
                TipsLabel.text = "Aim at the Lung, get a one shot kill.";
                break;
            case 25:
                NGUITools.SetActive(guideObject, false);
                TipsLabel.text = "TVG is overheated and needs cooling down before you can use it.";
                break;
            case 26:
                NGUITools.SetActive(guideObject, false);
                TipsLabel.text = "You can use [65ea37]Energy drink[-] to enhance your ability.";
                break;
            case 27:
                NGUITools.SetActive(guideObject, false);
                TipsLabel.text = "Tap the button at proper timing to eliminate your target.";
                break;
            case 30:
                TipsLabel.color = Color.white * 0.5f;
                TipsLabel.text = "Nice shot! Now bring down another one.";
                NGUITools.SetActive(guideObject, false);
                break;
        }
    }

    /// <summary>
    /// Shows one tutorial state. The order of steps matters: the dialog is activated, every direct
    /// child is deactivated, and only then is helpBg set from showBg. If helpBg is one of those
    /// children, this brings it back per the flag, and each case re-enables only its own panel.
    /// showBg defaults to true, so two-argument calls get the background.
    /// </summary>
    public void InitDialog(GameHelperManager.HELPINDEXSTATE state,bool bNeedTween,bool showBg=true)
    {
        this.gameObject.SetActive(true);
        // Only direct children are switched off. Deeper descendants keep their own active flag but
        // are not shown while their parent is inactive.
        for (int c = 0; c < transform.childCount; c++)
        {
            transform.GetChild(c).gameObject.SetActive(false);
        }
        helpBg.SetActive(showBg);
        // A state with no case still ends with every child hidden and only helpBg following
        // showBg.
        switch(state)
        {
            // States that set no localPosition, like this one, leave the panel wherever an earlier
            // state moved it, because the transform keeps its position between calls.
            case GameHelperManager.HELPINDEXSTATE.TRUCK_START_SHOW_STATE:
                NGUITools.SetActive(guideObject, true);
                // Text comes from LocalizationText by key, unlike the fixed English strings of the
                // int overload.
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialStart");
                if (bNeedTween == true)
                {
                    // ResetToBeginning before PlayForward restarts the fade from its first value,
                    // even if a previous state's tween was part-way through or already finished.
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.TRUCK_SHOW_CASE_STATE:
                NGUITools.SetActive(guideObject, true);
                // Positions are in the parent's local space; the two-argument Vector3 constructor
                // sets z to 0.
                guideObject.transform.localPosition = new Vector3(400, 0);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShowCase");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.TRUCK_LOOK_TURN_STATE:
                NGUITools.SetActive(tipsObject, true);
                // TRUCK_LOOK_TURN_STATE and TRUCK_SHOT_NEXT_STATE put the tip at the same
                // position, (0, 140).
                tipsObject.transform.localPosition = new Vector3(0, 140);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialLookTurn");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(380, -0);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShot");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_NEXT_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(0, 140);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShotNext"); 
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_WON_STATE:
                NGUITools.SetActive(guideObject, true);
                // The won and fail states both reset the guide to the parent's origin, undoing
                // offsets set by TRUCK_SHOW_CASE_STATE or STUN_GRENADE_STATE.
                guideObject.transform.localPosition = Vector3.zero;
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShotWon");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.TRUCK_SHOT_FAIL_STATE:
                NGUITools.SetActive(guideObject, true);
                guideObject.transform.localPosition = Vector3.zero;
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShotFail");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            // No panel is activated here, so after the child loop only helpBg (per showBg) can be
            // visible, and the call just restarts the tween.
            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_CLICK_STATE:
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();                
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_RETURN_MAIN_HUNTING_MENU_STATE:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialReturnMainMenu");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_GO_WEAPON_STORE_STATE:
                // No position is set, so the tip appears wherever the state that ran before left
                // it.
                NGUITools.SetActive(tipsObject, true);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialGoWeaponStore");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SELECT_TYPE_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(100, 155);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialSelectType");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_STATE:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialEquipWeapon");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(460, -180);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialEquipWeaponReturn");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SELECT_MISSSION_STATE:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialSelectMission");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_OPEN_SIGHT_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(-390, -100);
                TipsLabel.text =LocalizationText.GetLocalizeTextByKey("TutorialOpenSight");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.SHOT_STATE_SHOT_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(-450, 110);
                // Reuses the TutorialShot key from TRUCK_SHOT_STATE but at a different position,
                // the same one THERMAL_STATE_SHOT_STATE uses.
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialShot");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            case GameHelperManager.HELPINDEXSTATE.CHANGE_MISSION_TIPS_STATE:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialChangeMission");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GIVE_TIPS:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialThermalGive"); 
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_CLICK_THERMAL:
                NGUITools.SetActive(tipsObject, true);
                // THERMAL_STATE_CLICK_THERMAL and BATTERY_USE_TIPS share the tip position (0,
                // -170).
                tipsObject.transform.localPosition = new Vector3(0, -170);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialThermalClick");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_SHOT_STATE:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(-450, 110);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialThermalShot");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.THERMAL_STATE_GO_WEAPON_STATE:
                NGUITools.SetActive(guideObject, true);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialThermalGoWeapon"); 
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.STUN_GRENADE_STATE:
                NGUITools.SetActive(guideObject, true);
                // This guide position stays for later guide states that set none, such as
                // SHOT_STATE_EQUIP_WEAPON_STATE, until another state moves the guide.
                guideObject.transform.localPosition = new Vector3(-400, -100);
                GuideLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialStunGrenade"); 
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.BATTERY_USE_TIPS:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(0, -170);
                TipsLabel.text =LocalizationText.GetLocalizeTextByKey("TutorialBatteryUse");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
            case GameHelperManager.HELPINDEXSTATE.ATTACK_HELP_TIPS:
                NGUITools.SetActive(tipsObject, true);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialAttackTips");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;

            // Both upgrade states fall through to the same tip, position and text.
            case GameHelperManager.HELPINDEXSTATE.UPGRADE_HELP_TIPS_ONE:
            case GameHelperManager.HELPINDEXSTATE.UPGRADE_HELP_TIPS_TWO:
                NGUITools.SetActive(tipsObject, true);
                tipsObject.transform.localPosition = new Vector3(90, -60);
                TipsLabel.text = LocalizationText.GetLocalizeTextByKey("TutorialUpgradeTips");
                if (bNeedTween == true)
                {
                    AlphaTween.ResetToBeginning();
                    AlphaTween.PlayForward();
                }
                break;
        }
    }

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
