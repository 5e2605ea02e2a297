/*
 * In-game shop prompt for one consumable: type 0 is a drink at 2000 coins, and any other type is a
 * battery at 1000. OpenDialog sets the price, texts and icon. On success, ClickBuy adds one item,
 * closes the dialog, tells GameInUIManager to use the item at once and logs the level name; when
 * coins are short, it opens the coin offer instead.
 */
using UnityEngine;

public class UIGameInBuy : MonoBehaviour {

    public UISprite iconSprite;
    public UILabel showInfoLable;
    public UILabel showInfoDetailInfoLabel;
    public UILabel priceLabel;
    int mType;
    int price;

    public PlayerDataManager Wytest;
    public void ClickBuy()
    {
        // A negative result is the shortfall; it is negated and passed to the money offer dialog
        // (type 0).
        int result = PlayerDataManager.UseCoinsOne(price);
        if (result < 0)
        {
            SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(0, -result);
        }
        else
        {
            LevelData levelData = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
            SingletonUnity<UITopMenu>.Instance.CloseDialog();
            if (mType == 0)
            {
                PlayerDataManager.AddDrink(1);
                // Buying and using happen in one step: the same use message is sent to the in-game
                // UI right after the item is added.
                SingletonUnity<GameInUIManager>.Instance.SendGameInUIMessage("ClickUseDrink");
                Debug.Log("11111111111111111111SingletonUnity<GameInUIManager>.Prop_0.SendGameInUIMessage");
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_GAMEIN, GameManger.PARAM_BUYDRINK, levelData.LevelName);
           }
            else
            {
                PlayerDataManager.AddBattery(1);
                SingletonUnity<GameInUIManager>.Instance.SendGameInUIMessage("ClickUseBattery");
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_GAMEIN, GameManger.PARAM_BUYBATTERY, levelData.LevelName);
            }
        }
    }

    public void ClickNo()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OpenDialog(int type)
    {
        mType = type;
        NGUITools.SetActive(this.gameObject, true);
        if (mType == 0)
        {
            iconSprite.spriteName = "icon_boom";
            price = 2000;
            priceLabel.text = 2000.ToString() + " " + LocalizationText.GetLocalizeTextByKey("Buy");
            showInfoLable.text = LocalizationText.GetLocalizeTextByKey("GrenadesNotEnough");
            showInfoDetailInfoLabel.text = LocalizationText.GetLocalizeTextByKey("GrenadesNotEnoughTips");
        }
        else
        {
            iconSprite.spriteName = "icon_coolant";
            price = 1000;
            priceLabel.text = 1000.ToString() + " " + LocalizationText.GetLocalizeTextByKey("Buy");
            showInfoLable.text = LocalizationText.GetLocalizeTextByKey("CoolantNotEnough");
            showInfoDetailInfoLabel.text = LocalizationText.GetLocalizeTextByKey("CoolantNotEnoughTips");
        }
        // Resized to the atlas sprite's pixel size, so either icon shows at its native size.
        UISpriteData tempSpriteData = iconSprite.GetAtlasSprite();
        iconSprite.width = tempSpriteData.width;
        iconSprite.height = tempSpriteData.height;
    }
   
    void Start()
    {
    }
    void Update()
    {
    }
}
