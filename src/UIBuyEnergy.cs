/*
 * Dialog that refills energy for 15 diamonds, or shows a full-energy notice, and counts down the
 * remaining time as HH:MM:SS. OpenDialog picks the view from PlayerDataManager.isFullEnergy.
 * Update refreshes the countdown while energy is not full, and switches to the full view once if
 * energy fills while the dialog is open. Each buy attempt is logged to analytics together with its
 * outcome.
 */
using UnityEngine;
using System.Text;

public class UIBuyEnergy : MonoBehaviour {

    public GameObject buyEnergyDialog;
    public UILabel labelInfo1;
    public UILabel labelInfo2;
    public UILabel labelInfo3;
    public UISprite BuyIcon;
    StringBuilder mStringBuilder = new StringBuilder(256);
    int mRefreshState = 0;
	
	public void ClickBuyEnergy()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_OPENSHOP, PlayerDataManager.GetPlayerLevel().ToString()); 
        // A negative result is the shortfall; it is negated and passed to the diamond offer dialog
        // (type 1) as the missing amount.
        int result = PlayerDataManager.UseCoinsTwo(15);
        if (result < 0)
        {
            SingletonUnity<UITopMenu>.Instance.OpenBuyCoinDialog(1, -result);
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_BUYCOINS, PlayerDataManager.GetPlayerLevel().ToString()); 
        }
        else
        {
            PlayerDataManager.AddFullEnergy();
            SingletonUnity<UITopMenu>.Instance.CloseDialog();
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_USEENERGY, GameManger.PARAM_USEDIAMOND, PlayerDataManager.GetPlayerLevel().ToString()); 
        }
    }

    public void ClickCancel()
    {
        SingletonUnity<UITopMenu>.Instance.CloseDialog();
        // If energy is below 2, closing also shows notification tip 0.
        if (PlayerDataManager.GetPlayerEnergy() < 2)
        {
            SingletonUnity<UITopMenu>.Instance.ShowNotifyTips(0);
        }
    }

    public void CloseDialog()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OpenDialog()
    {
        NGUITools.SetActive(this.gameObject, true);
        // A full bar hides the buy panel, otherwise it shows it. mRefreshState 1 lets Update switch
        // the view once the bar fills.
        if (PlayerDataManager.isFullEnergy())
        {
            NGUITools.SetActive(buyEnergyDialog, false);    
            BuyIcon.enabled = false;
            labelInfo1.text = string.Empty;
            labelInfo3.text = string.Empty;
            labelInfo2.text = LocalizationText.GetLocalizeTextByKey("HuntingPassFull");
            mRefreshState = 0;
        }
        else
        {
            NGUITools.SetActive(buyEnergyDialog, true);
            BuyIcon.enabled = true;
            labelInfo1.text = LocalizationText.GetLocalizeTextByKey("RequireHuntingPass"); 
            labelInfo3.text = string.Empty;
            labelInfo2.text = LocalizationText.GetLocalizeTextByKey("ReceiveOne");
            mRefreshState = 1;
        }
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!PlayerDataManager.isFullEnergy())
        {
            // Ticks left until the next record time; 0 or less leaves the previous countdown text
            // in place.
            long ticksLeft = PlayerDataManager.GetNexRecordTimeOk();
            if (ticksLeft > 0)
            {
                System.TimeSpan timeSpan = new System.TimeSpan(ticksLeft);
                // One builder is reused each frame and emptied by setting Length to 0; for
                // example, 3725 seconds shows 01:02:05.
                mStringBuilder.Length = 0;
                mStringBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}",
                timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                labelInfo3.text = mStringBuilder.ToString();
            }
        }
        else if (mRefreshState == 1)
        {
            NGUITools.SetActive(buyEnergyDialog, false);
            BuyIcon.enabled = false;
            labelInfo1.text = string.Empty;
            labelInfo3.text = string.Empty;
            labelInfo2.text = LocalizationText.GetLocalizeTextByKey("RnergyFull");
            mRefreshState = 0;
        }
	}
}
