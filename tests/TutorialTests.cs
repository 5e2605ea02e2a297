/*
 * Follows the three tutorial stages from a fresh save, the truck hunt, the shot stage through the
 * store to the scope, and the thermal stage, then restarts to show that none remain. Walk carries
 * most of the checks: each entry's command string is split on " | " into GameRun commands, after
 * which it asserts the help manager's step, that its dialog is visible and, when a key is given,
 * the localized text. Kill keeps shooting until the hunt's shot button is gone. The saved
 * game_helper value counts stages done, going from 0 to 1, 2 and 3 across the tests.
 */
using UnityEngine;
using Xunit;
using S = GameHelperManager.HELPINDEXSTATE;

public class TutorialTests
{
    private static GameHelperManager Help => GameHelperManager.Instance;

    // Runs each command and checks the tutorial step shown after it (and its text, when given).
    private static void Walk(params (string command, S step, string text)[] steps)
    {
        foreach (var (command, step, text) in steps)
        {
            GameRun.Run(command.Split(" | "));
            // On failure the message casts mType to the step enum to name the step actually shown.
            Assert.True(Help.IsHelpIndexState(step), command + ": " + step + " expected, " + (S)Help.mType + " shown");
            Assert.True(Help.helpDialog.gameObject.activeInHierarchy, command);
            HelpDialog dialog = Help.helpDialog;
            // Text is read from the guide label when the guide object is active, and from the tips
            // label otherwise; a null text skips the check.
            if (text != null) Assert.Equal(LocalizationText.GetLocalizeTextByKey(text), dialog.guideObject.activeSelf ? dialog.GuideLabel.text : dialog.TipsLabel.text);
        }
    }

    // Shoots that part of the nearest deer until the hunt is over.
    private static void Kill(string part)
    {
        // The shot button's disappearance marks the end of the hunt; each shot is followed by 3 s
        // of waiting.
        while (GameRun.At("UI Root(Clone)/Play/Shot") != null)
        {
            GameRun.Shoot(GameRun.Animals("Deer")[0], part);
            GameRun.Run("wait 3");
        }
    }

    [Fact]
    public void PlayLeadsANewPlayerThroughTheTruckHuntToTheShotStage()
    {
        GameRun.Start();
        Walk(("wait 5", S.TRUCK_START_SHOW_STATE, "TutorialStart"),
            ("click UI Root/MainMenu/Play | wait 10", S.TRUCK_SHOW_CASE_STATE, "TutorialShowCase"),
            ("click UI Root(Clone)/Preview/Start | wait 1", S.TRUCK_LOOK_TURN_STATE, "TutorialLookTurn"));
        Assert.Equal(PlayerDataManager.TUTORIAL_LEVEL_1, GameManger.Instance.LevelManager.CurrentLevelData.LevelName);
        // The truck drives east; the deer are found to the north.
        Transform camera = PlayerCamera.Instance.transform;
        // The camera's x before the drags is kept to measure how far the truck moved.
        float x = camera.position.x;
        Walk(("drag 400 240 100 240 | drag 400 240 100 240 | wait 0.5", S.TRUCK_SHOT_STATE, "TutorialShot"));
        // The truck has carried the camera 1 to 3 m along x by the shot step.
        Assert.InRange(camera.position.x - x, 1f, 3f);
        // game_helper is still 0 before the kill and becomes 1 once the truck hunt is won.
        Assert.Equal(0, PlayerDataManager.GetGameHelper());
        Kill("Head");
        Walk(("wait 3", S.TRUCK_SHOT_WON_STATE, "TutorialShotWon"));
        Assert.Equal(1, PlayerDataManager.GetGameHelper());
        // The shot stage: its first step is a talk that a tap moves on to the mission screen.
        Walk(("click UI Root(Clone)/End/Next | wait 8", S.SHOT_STATE_SELECT_MISSSION_STATE, "TutorialSelectMission"),
            ("drag 400 240 400 240 | wait 1", S.SHOT_STATE_CLICK_STATE, null));
        // The tap leaves the menu on the mission screen with the top menu's LockLevel at 2.
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, GameRun.Find<MenuUIManager>().CurrentState);
        Assert.Equal(2, UITopMenu.Instance.LockLevel);
    }

    [Fact]
    public void TheShotStageWalksThroughTheStoreToTheScope()
    {
        GameRun.Start();
        // The save is set as if the truck hunt were done, with region progress at 1.
        PlayerPrefs.SetInt("game_helper", 1); // the truck hunt done
        PlayerPrefs.SetInt("region_progress_AdvancedLevelMode", 1);
        Walk(("wait 5 | click UI Root/MainMenu/Play | wait 1", S.SHOT_STATE_CLICK_STATE, null),
            ("click UI Root/Mission/Page0/Map/ModeA", S.SHOT_STATE_RETURN_MAIN_HUNTING_MENU_STATE, "TutorialReturnMainMenu"),
            ("click UI Root/Mission/Continue", S.SHOT_STATE_GO_WEAPON_STORE_STATE, "TutorialGoWeaponStore"),
            ("click UI Root/Weapon/Store", S.SHOT_STATE_SELECT_TYPE_STATE, "TutorialSelectType"),
            ("click UI Root/Shop/Rifles | wait 1", S.SHOT_STATE_BUY_WEAPON_STATE, null),
            ("click UI Root/ShopWeapon/BuyOrUse", S.SHOT_STATE_EQUIP_WEAPON_STATE, "TutorialEquipWeapon"),
            ("click UI Root/ShopWeapon/BuyOrUse", S.SHOT_STATE_EQUIP_WEAPON_RETURN_STATE, null),
            ("click UI Root/TopMenu/Back", S.SHOT_STATE_EQUIP_WEAPON_RETURN_2_STATE, null),
            ("click UI Root/TopMenu/Back", S.SHOT_STATE_EQUIP_WEAPON_GO_HUNTING_STATE, "TutorialEquipWeaponReturn"));
        // The store steps leave the bought rifle equipped.
        Assert.Equal("Rifile_2_A", PlayerDataManager.GetCurrentUseWeapon());
        Walk(("click UI Root/Weapon/MissionInfo/GoHunting | wait 10 | click UI Root(Clone)/Preview/Start | wait 1", S.SHOT_STATE_OPEN_SIGHT_STATE, "TutorialOpenSight"),
            ("click UI Root(Clone)/Play/Scope | wait 1", S.SHOT_STATE_SHOT_STATE, "TutorialShot"));
        Assert.Equal(PlayerDataManager.TUTORIAL_LEVEL_2, GameManger.Instance.LevelManager.CurrentLevelData.LevelName);
        Kill("Head");
        GameRun.Run("wait 3");
        // Winning the shot stage saves game_helper as 2.
        Assert.Equal(2, PlayerDataManager.GetGameHelper());
    }

    [Fact]
    public void TheThermalStageEndsTheTutorialsAndASecondRunHasNone()
    {
        // The string Start returns is kept for the restart below.
        string data = GameRun.Start();
        PlayerPrefs.SetInt("game_helper", 2);
        // The third tutorial level is set directly instead of being reached through the menus.
        GameManger.Instance.SetLevel(DataManager.GetLevelData(PlayerDataManager.TUTORIAL_LEVEL_3));
        Walk(("wait 8 | click UI Root(Clone)/Preview/Start | wait 1", S.THERMAL_STATE_GIVE_TIPS, "TutorialThermalGive"),
            ("drag 300 200 300 200", S.THERMAL_STATE_CLICK_THERMAL, "TutorialThermalClick"),
            ("click UI Root(Clone)/Play/Scope | click UI Root(Clone)/Play/Infrared | wait 2", S.THERMAL_STATE_SHOT_STATE, "TutorialThermalShot"));
        Kill("Lung");
        Walk(("wait 3", S.THERMAL_STATE_GO_WEAPON_STATE, "TutorialThermalGoWeapon"),
            ("click UI Root(Clone)/End/Store | wait 8", S.THERMAL_STATE_GO_TVG_STATE, null));
        // The thermal stage saves game_helper as 3. Opening the TVG list then closes the help
        // dialog.
        Assert.Equal(3, PlayerDataManager.GetGameHelper());
        GameRun.Run("click UI Root/Shop/TVG", "wait 1");
        Assert.False(Help.helpDialog.gameObject.activeInHierarchy);

        // After restarting with the string from Start, no help dialog shows, Play goes straight to
        // the mission screen, and mType reads -1.
        GameRun.Restart(data);
        Assert.False(Help.helpDialog.gameObject.activeInHierarchy);
        GameRun.Run("click UI Root/MainMenu/Play", "wait 1");
        Assert.Equal(MenuUIManager.UIState.ShowMissionState, GameRun.Find<MenuUIManager>().CurrentState);
        Assert.Equal(-1, Help.mType);
    }
}
