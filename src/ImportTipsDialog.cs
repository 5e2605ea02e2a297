/*
 * Countdown purchase dialog. OpenDialog sets the title, price and seconds; Update ticks the timer
 * and recomputes the price every frame. ClickYes charges the coins, then either runs OnYes and
 * closes, or opens the coin shop for the shortfall. When the time runs out, it calls ClickYes
 * itself.
 */
using UnityEngine;
using System;
using System.Text;

public class ImportTipsDialog : MonoBehaviour 
{
	public UILabel CostLabel;
	public UILabel LabelTitlel;
	public UILabel ShowTimeLable;
    private int mCoin = 0;
	private float mTime = 0;
	
	private Action<object> OnYes;
	private Action<object> OnNo;
	
	private bool mIsOpenSuccessful;
	
	private StringBuilder mSb = new StringBuilder(256);
	private int mNewCoin = -1;
	
	
	public void ClickWaiting()
	{
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        SingletonUnity<UITopMenu>.Instance.ShowNotifyTips(1);
	}

	public void ClickYes()
	{
		// A negative result is negated and passed to the buy dialog as the coin amount.
		int curCoin = PlayerDataManager.UseCoinsTwo(mCoin);
		if(curCoin < 0)
		{
            SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(1, -curCoin);
		}
		else
		{
			if(OnYes != null)
				OnYes(curCoin);
			mIsOpenSuccessful = true;
            SingletonUnity<UITopMenu>.Instance.CloseDialog();
		}
	}
	
	public void CloseDialog()
	{
		if(!mIsOpenSuccessful && OnNo != null)
			OnNo(0);
		NGUITools.SetActive (gameObject, false);	
	}

	public void OpenDialog( Action<object> onYes, Action<object> onNo, params object[] data)
	{
		mIsOpenSuccessful = false;
		NGUITools.SetActive (gameObject, true);	
		
		LabelTitlel.text = (string)data[0];
		mCoin = (int)data[1];
		CostLabel.text = mCoin.ToString();
		// data[2] must be a boxed int; unboxing it straight to float would throw.
		mTime = (float)(int)data[2];
		
		OnYes = onYes;
		OnNo = onNo;
	}
	
	void Update()
	{
        if (ShowTimeLable != null && mTime >= 0)
		{
			mTime -= Time.deltaTime;
			if(mTime < 0)
			{
				ClickYes();
			}
			else
			{
				int hour = Mathf.FloorToInt(mTime/3600);
				int minute = Mathf.FloorToInt((mTime - hour*3600)/60);
				// For example, 3725.4 s shows as 01:02:05.
				int second = Mathf.FloorToInt(mTime)%60;
				mSb.Length = 0;
				ShowTimeLable.text = LocalizationText.GetLocalizeTextByKey("ArrivesIn") + mSb.AppendFormat("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

                UpdateCoins();
			}
        }
    }

    public void UpdateCoins()
    {
        // The price is the whole minutes left plus one: 59 s gives 1, 60 s gives 2, and 120 s
        // gives 3.
        mNewCoin = (Mathf.FloorToInt(mTime) + 60) / 60;
        if (mNewCoin != mCoin)
        {
            mCoin = mNewCoin;
            mSb.Length = 0;
            CostLabel.text = mSb.AppendFormat("{0}", mCoin).ToString();
        }
	} 
}
