/*
 * Shows a single offer for the pack that covers a shortfall of coins or diamonds, and buys it
 * through GameManger.Purchase. OpenDialog picks the pack index and fills the icon, count, price
 * and title for that currency. ClickEnough buys whatever index the last OpenDialog chose, so
 * OpenDialog must run first.
 */
using UnityEngine;

public class UIBuyCoinDialog : MonoBehaviour {

    public UILabel buyNameLabel;
    public UILabel enoughLabel;
    public UISprite enoughIconSprite;
    public UILabel enoughCountLabel;
    public UILabel enoughDollarlabel;

    int mType = 0;
    /// <summary>
    /// Index 5 is the largest pack and the fallback when no tier exceeds needCount.
    /// </summary>
    int mChooseBuy = 5;
    int mChooseEnough = 5;
    string[] gemIcons = { "gem1", "gem2", "gem3", "gem4", "gem5", "gem6" };
    string[] moneyIcons = { "money1", "money2", "money3", "money4", "money5", "money6" };
    /// <summary>
    /// Indexed by pack tier and shared by both currencies.
    /// </summary>
    string[] price = { "$1.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };

    public void ClickBiggerDiscount()
    {
        
    }

    public void ClickEnough()
    {
        if (mType == 0)
        {
            // Money packs use purchase ids 0-5 and diamond packs 6-11; for example, diamond tier 2
            // buys id 8.
            SingletonDontDestoryUnity<GameManger>.Instance.Purchase(mChooseBuy);
        }
        else
        {
            SingletonDontDestoryUnity<GameManger>.Instance.Purchase(mChooseBuy + 6);
        }
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Type 0 is money, anything else is diamonds. needCount is the missing amount, and the first
    /// tier strictly greater than it is chosen.
    /// </summary>
    public void OpenDialog(int type,int needCount)
    {
        NGUITools.SetActive(this.gameObject, true);

        mType = type;

        // Reset on every open, so an earlier choice does not carry over when no tier is large
        // enough.
        mChooseBuy = 5;
        mChooseEnough = 5;
        if (type != 0)
        {
            for (int i = 0; i < 6; i++)
            {
                // A tier whose value equals needCount is skipped, because the test is strictly
                // greater.
                if (PlayerDataManager.BuyDiamondValue[i] > needCount)
                {
                    mChooseBuy = i;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                if (PlayerDataManager.BuyMoneyValue[i] > needCount)
                {
                    mChooseBuy = i;
                    break;
                }
            }

            enoughIconSprite.spriteName = moneyIcons[mChooseBuy];
            // The icon is resized to its atlas sprite's pixel size, so each tier's icon shows at
            // its native size.
            UISpriteData moneyIconData = enoughIconSprite.GetAtlasSprite();
            enoughIconSprite.width = moneyIconData.width;
            enoughIconSprite.height = moneyIconData.height;

            enoughCountLabel.text = PlayerDataManager.BuyMoneyValue[mChooseBuy].ToString();
            enoughDollarlabel.text = price[mChooseBuy];
            buyNameLabel.text = LocalizationText.GetLocalizeTextByKey("NeedCash");
            // Returns early, so the diamond setup below runs only for a type other than 0.
            return;
        }
        enoughIconSprite.spriteName = gemIcons[mChooseBuy];
        UISpriteData gemIconData = enoughIconSprite.GetAtlasSprite();
        enoughIconSprite.width = gemIconData.width;
        enoughIconSprite.height = gemIconData.height;
        buyNameLabel.text = LocalizationText.GetLocalizeTextByKey("NeedDiamond");
        enoughCountLabel.text = PlayerDataManager.BuyDiamondValue[mChooseBuy].ToString();
        enoughDollarlabel.text = price[mChooseBuy];
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
