/*
 * Two-page shop panel: diamonds are bought for real money and coins are bought with diamonds.
 * OpenDialog puts the given page on screen and parks the other one to its right. ClickLeft and
 * ClickRight start a slide that LateUpdate advances every frame, swapping mCurrentPage when the
 * slide ends. Buttons are identified by name, "ButtonOne" followed by a 1-based number.
 */
using UnityEngine;

public class UIBuyCoins : MonoBehaviour
{
    /// <summary>
    /// Exactly two page anchors are used, indexed by mCurrentPage and 1 - mCurrentPage.
    /// </summary>
    public UIAnchor[] BuyConisItemAnchor;
    float mSlideOffset = 0;
    int mCurrentPage = 0;
    int mSlideDirection = 0;
    public UILabel[] ValueLabels;
    public UILabel[] PriceLabels;
    string[] BuyDiamondPrice = { "$1.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };

    int[] BuyMoneyPrice =
    {
        50,130,300,650,1700,3500
    };

    int[] BuyMoneyValue = 
    { 
        6000,15600,36000,78000 ,204000,480000
    };

    void OnEnable()
    {
        // Labels map one-to-one to diamond tiers, so ValueLabels cannot be longer than
        // BuyDiamondValue.
        for (int i = 0; i < ValueLabels.Length; i++)
        {
            ValueLabels[i].text = PlayerDataManager.BuyDiamondValue[i].ToString();
        }
    }

    public void ClickDiamondByObject(GameObject button)
    {
        // ButtonOne3 yields 3; a name with no number after the prefix makes int.Parse throw.
        int buttonNumber = int.Parse(button.name.Replace("ButtonOne", string.Empty));
        // Gem packs are purchase ids 6-11.
        SingletonDontDestoryUnity<GameManger>.Instance.Purchase(buttonNumber + 5);
    }

    public void ClickMoneyByObject(GameObject button)
    {
        int buttonNumber = int.Parse(button.name.Replace("ButtonOne", string.Empty));
        // A result of 0 or more means diamonds were spent, and only then are coins granted.
        int result = PlayerDataManager.UseCoinsTwo(BuyMoneyPrice[buttonNumber-1]);
        if (result >= 0)
        {
            PlayerDataManager.AddCoinsOne(BuyMoneyValue[buttonNumber-1]);
        }
    }

    public void ClickLeft()
    {
        // Starts from the current page's live offset, so a click made during a slide continues
        // from where the pages are.
        mSlideOffset = BuyConisItemAnchor[mCurrentPage].relativeOffset.x;
        BuyConisItemAnchor[1 - mCurrentPage].relativeOffset = new Vector2(1f + mSlideOffset, 0);
        mSlideDirection = -1;
    }

    public void ClickRight()
    {
        mSlideOffset = BuyConisItemAnchor[mCurrentPage].relativeOffset.x;
        BuyConisItemAnchor[1 - mCurrentPage].relativeOffset = new Vector2( -1f + mSlideOffset, 0);
        mSlideDirection = 1;
    }

    public void OpenDialog(int page)
    {
        mSlideDirection = 0;

        mCurrentPage = page;
        NGUITools.SetActive(this.gameObject, true);

        BuyConisItemAnchor[mCurrentPage].relativeOffset = Vector2.zero;
        BuyConisItemAnchor[1 - mCurrentPage].relativeOffset = new Vector2(1f, 0);
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void LateUpdate()
    {
        switch (mSlideDirection)
        {
            case -1:
                // Moves two screen widths per second, so a page change takes half a second; after
                // 0.25 s the current page is at -0.5 and the other at 0.5.
                mSlideOffset -= RealTime.deltaTime * 2f;
                if (mSlideOffset < -1f)
                {
                    mSlideDirection = 0;
                    mSlideOffset = -1f;
                }
                BuyConisItemAnchor[mCurrentPage].relativeOffset = new Vector2(mSlideOffset, 0f);
                BuyConisItemAnchor[1 - mCurrentPage].relativeOffset = new Vector2(1f + mSlideOffset, 0);
                if (mSlideDirection == 0)
                {
                    // The swap happens only after the clamped offsets are applied, so the page
                    // that ended at 0 becomes current.
                    mCurrentPage = 1 - mCurrentPage;
                }
                break;
            case 1:
                mSlideOffset += RealTime.deltaTime * 2f;
                if (mSlideOffset > 1f)
                {
                    mSlideDirection = 0;
                    mSlideOffset = 1f;
                }
                BuyConisItemAnchor[mCurrentPage].relativeOffset = new Vector2(mSlideOffset, 0f);
                BuyConisItemAnchor[1 - mCurrentPage].relativeOffset = new Vector2(mSlideOffset - 1f, 0);
                if (mSlideDirection == 0)
                {
                    mCurrentPage = 1 - mCurrentPage;
                }
                break;
        }
    }
}
