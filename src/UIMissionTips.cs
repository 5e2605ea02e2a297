/*
 * Shows a dialog listing what a level requires before it starts. ShowTips stores the level, sets
 * whether accept works, hides a caller's widget and fills the rows through
 * UpdateShowMissionSpecial. That method turns each flag set from LevelRequireManager into one
 * requirement row, adds one item cell per recognized bit, and records in upgradeTargets where each
 * row's button leads. The click handlers read currentLevel and upgradeTargets, so ShowTips must
 * run first. Cancel and Close show the hidden widget again.
 */
using System.Collections;
using UnityEngine;

public class UIMissionTips : MonoBehaviour
{
    public GameObject[] UIRequireObject;

    public UILabel[] UIRequireshowLabel;

    public UISprite[] UIRequireIcon;

    public GameObject UiContainer;

    public GameObject[] ItemContainer;

    public UISprite[] IconTips;

    public UILabel[] InfoLabel;

    public UILabel damgeSpecLabel;

    public UIButton acceptButton;

    public UILabel acceptButtomLabel;

    public UILabel showInfoLabel;

    private LevelData currentLevel;

    /// <summary>
    /// Weapon flag set from the last UpdateShowMissionSpecial; ClickGunButton reads bit 32 from it.
    /// </summary>
    private int gunRequireFlags;

    private UIWidget hiddenWidget;

    /// <summary>
    /// Per row: 0 for the weapon row, 1 for the GogglesUpgrade row, 2 for the TruckUpgrade row; the
    /// buttons pass this value plus 1. Its size of 2 means UIRequireObject may hold at most two
    /// entries, or the reset loop indexes past it.
    /// </summary>
    private int[] upgradeTargets = new int[2];

    /// <summary>
    /// First row is placed left of centre when two rows show and centred when one shows.
    /// </summary>
    private Vector3 twoRequirePosition = new Vector3(-150f, -125f, 0f);

    private Vector3 oneRequirePosition = new Vector3(0f, -125f, 0f);

    /// <summary>
    /// Indexed by item count minus 1; each added item shifts the container 50 units left, so 3
    /// items give (50, -9).
    /// </summary>
    private Vector3[] containerPositions = new Vector3[]
    {
        new Vector3(150f, -9f, 0f),
        new Vector3(100f, -9f, 0f),
        new Vector3(50f, -9f, 0f),
        new Vector3(0f, -9f, 0f)
    };

    public void AcceptClick()
    {
        SingletonUnity<MenuUIManager>.Instance.SetBackButtonEnable(false);
        SingletonUnity<MenuUIManager>.Instance.AddDialog(9);
        SingletonDontDestoryUnity<GameManger>.Instance.SetLevel(currentLevel);
        // Stopping earlier coroutines leaves only one NextFrame pending after repeated clicks.
        StopAllCoroutines();
        // The accept button is greyed and disabled one frame later, after the level has been set.
        StartCoroutine(NextFrame());
    }

    public void CancleClick()
    {
        if (hiddenWidget != null)
        {
            hiddenWidget.gameObject.SetActive(true);
        }
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        // Paired with DisableFeatureView in ShowTips.
        SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(1);
    }

    public void ClickGunButton()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        // With bit 32, the shop first asks whether the current weapon must be replaced. If so, it
        // shows the weapon picked by WeaponClass and WeaponIndex; otherwise it opens the upgrade
        // state for row 0.
        if ((gunRequireFlags & 32) != 0)
        {
            var weaponTableData = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
            if (Singleton<WeaponIntelligenceCheckManager>.Instance.CheckNeedChangeWeapon(currentLevel, weaponTableData))
            {
                int weaponArgOne = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponClass;
                int weaponArgTwo = Singleton<WeaponIntelligenceCheckManager>.Instance.WeaponIndex;
                SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState, weaponArgOne, weaponArgTwo);
                return;
            }
            SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, currentLevel, (upgradeTargets[0] + 1));
            return;
        }
        else
        {
            SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, currentLevel, (upgradeTargets[0] + 1));
        }
    }

    public void ClickOtherButton()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        // With only one row shown, upgradeTargets[1] is still 0 from the reset, so this passes 1.
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShopWeaponUpgradeState, currentLevel, (upgradeTargets[1] + 1));
    }

    public void CloseDialog()
    {
        if (hiddenWidget != null)
        {
            hiddenWidget.gameObject.SetActive(true);
        }
        NGUITools.SetActive(gameObject, false);
        SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.ShowWeaponState);
    }

    public void InitEffect()
    {
    }

    private IEnumerator NextFrame()
    {
        yield return null;
        acceptButtomLabel.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        acceptButton.enabled = false;
        yield break;
    }

    public void ShowTips(LevelData level, UIWidget widget)
    {
        currentLevel = level;
        gameObject.SetActive(true);
        InitEffect();
        // When the flag is false, accept is enabled with a black label; when it is true, accept is
        // greyed and disabled, and a different warning text is used.
        if (!currentLevel.isMustSpecilaRequire)
        {
            acceptButton.enabled = true;
            acceptButtomLabel.color = Color.black;
            showInfoLabel.text = LocalizationText.GetLocalizeTextByKey("WarningTipsMustRequire");
        }
        else
        {
            acceptButtomLabel.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            acceptButton.enabled = false;
            showInfoLabel.text = LocalizationText.GetLocalizeTextByKey("WarningTips");
        }
        UpdateShowMissionSpecial(currentLevel);
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        hiddenWidget = widget;
        // widget must not be null, because it is dereferenced here without a check.
        hiddenWidget.gameObject.SetActive(false);
    }

    public void UpdateShowMissionSpecial(LevelData level)
    {
        // Every row and cell is hidden and every target cleared first, so nothing from a previous
        // level stays visible.
        for (int i = 0; i < UIRequireObject.Length; i++)
        {
            NGUITools.SetActive(UIRequireObject[i], false);
            upgradeTargets[i] = 0;
        }
        for (int j = 0; j < ItemContainer.Length; j++)
        {
            NGUITools.SetActive(ItemContainer[j], false);
        }
        int requireCount = 0;
        int itemCount = 0;
        gunRequireFlags = Singleton<LevelRequireManager>.Instance.UpdateLevelGunState(level);
        damgeSpecLabel.text = string.Empty;
        // Bit 2 is damage, 4 is a percentage, 8 and 64 share requireTypeThirdValue, and 32
        // switches between change and upgrade labelling; a change shows the weapon-type row too.
        if (gunRequireFlags > 0)
        {
            // Any positive weapon flag set produces the first row, whose target is the weapon (0).
            NGUITools.SetActive(UIRequireObject[requireCount], true);
            if ((gunRequireFlags & 32) != 0)
            {
                UIRequireshowLabel[requireCount].text = LocalizationText.GetLocalizeTextByKey("WeaponChange");
            }
            else
            {
                UIRequireshowLabel[requireCount].text = LocalizationText.GetLocalizeTextByKey("WeaponUpgrade");
            }
            UIRequireIcon[requireCount].spriteName = "icon_weaponup";
            upgradeTargets[requireCount] = 0;
            requireCount++;
            if ((gunRequireFlags & (2 | 32)) != 0)
            {
                damgeSpecLabel.text = string.Empty;
                string requireText;
                if ((gunRequireFlags & 32) != 0)
                {
                    requireText = level.requireTypeOne;
                    damgeSpecLabel.text = level.requireTypeOneValue.ToString();
                }
                else
                {
                    // Without bit 32, the cell shows only the numeric value and damgeSpecLabel
                    // stays empty.
                    requireText = level.requireTypeOneValue.ToString();
                }
                NGUITools.SetActive(ItemContainer[itemCount], true);
                InfoLabel[itemCount].text = requireText;
                IconTips[itemCount].spriteName = "icon_2";
                itemCount++;
            }
            if ((gunRequireFlags & 4) != 0)
            {
                NGUITools.SetActive(ItemContainer[itemCount], true);
                // Shows the remaining share, so a value of 0.25 is displayed as about 75%.
                InfoLabel[itemCount].text = (1f - level.requireTypeTwoValue).ToString("p0");
                IconTips[itemCount].spriteName = "icon_3";
                itemCount++;
            }
            if ((gunRequireFlags & 8) != 0)
            {
                NGUITools.SetActive(ItemContainer[itemCount], true);
                InfoLabel[itemCount].text = level.requireTypeThirdValue.ToString();
                IconTips[itemCount].spriteName = "icon_4";
                itemCount++;
            }
            if ((gunRequireFlags & 64) != 0)
            {
                NGUITools.SetActive(ItemContainer[itemCount], true);
                InfoLabel[itemCount].text = level.requireTypeThirdValue.ToString();
                IconTips[itemCount].spriteName = "icon_5";
                itemCount++;
            }
        }
        int otherFlags = Singleton<LevelRequireManager>.Instance.UpdateOtherState(level);
        // The row appears for any positive value, but only one of bits 16, 128 and 256 adds a
        // cell, tested in that order; 16 wins when several are set.
        if (otherFlags > 0)
        {
            NGUITools.SetActive(UIRequireObject[requireCount], true);
            if ((otherFlags & 16) != 0)
            {
                upgradeTargets[requireCount] = 1;
                UIRequireshowLabel[requireCount].text = LocalizationText.GetLocalizeTextByKey("GogglesUpgrade");
                UIRequireIcon[requireCount].spriteName = "icon_wangyuanj";
                NGUITools.SetActive(ItemContainer[itemCount], true);
                // The value is shown with an "s" suffix.
                InfoLabel[itemCount].text = (level.requireTypeFourValue + "s");
                IconTips[itemCount].spriteName = "icon_10";
                itemCount++;
            }
            else if ((otherFlags & 128) != 0)
            {
                NGUITools.SetActive(ItemContainer[itemCount], true);
                upgradeTargets[requireCount] = 2;
                UIRequireshowLabel[requireCount].text = LocalizationText.GetLocalizeTextByKey("TruckUpgrade");
                UIRequireIcon[requireCount].spriteName = "icon_jeep";
                // Bits 128 and 256 differ only in the tip icon; both show 1 minus the value as a
                // percentage.
                InfoLabel[itemCount].text = (1f - level.requireTypeFourValue).ToString("p0");
                IconTips[itemCount].spriteName = "icon_8";
                itemCount++;
            }
            else if ((otherFlags & 256) != 0)
            {
                NGUITools.SetActive(ItemContainer[itemCount], true);
                upgradeTargets[requireCount] = 2;
                UIRequireshowLabel[requireCount].text = LocalizationText.GetLocalizeTextByKey("TruckUpgrade");
                UIRequireIcon[requireCount].spriteName = "icon_jeep";
                InfoLabel[itemCount].text = (1f - level.requireTypeFourValue).ToString("p0");
                IconTips[itemCount].spriteName = "icon_9";
                itemCount++;
            }
            requireCount++;
        }
        // Only the first row is moved here; the second keeps its placement from the scene.
        switch (requireCount)
        {
            case 1:
                UIRequireObject[0].transform.localPosition = oneRequirePosition;
                break;
            case 2:
                UIRequireObject[0].transform.localPosition = twoRequirePosition;
                break;
        }
        // The item count must be 1 to 4; with no cells it reads index -1, and with more than 4 it
        // reads past the array, and both throw.
        UiContainer.transform.localPosition = containerPositions[itemCount - 1];
    }
}
