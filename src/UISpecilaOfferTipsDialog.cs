/*
 * Shows a limited-time package offer with a countdown that closes the dialog when time runs out.
 * SetPackageData stores the package, starts the countdown when limitTime is positive, and sends an
 * analytics event. Update then refreshes the label each frame while counting.
 */
using System;
using System.Text;
using UnityEngine;

public class UISpecilaOfferTipsDialog : MonoBehaviour
{
	public UILabel TimeShowLabel;

	public UILabel PriceLabel;

	private string timeFormat = "{0:D2}:{1:D2}:{2:D2}";

	private bool isCounting;

	private DateTime endTime;

	private StringBuilder timeBuilder = new StringBuilder(512);

	private TimeSpan remaining = TimeSpan.Zero;

	private PackageData packageData;

	// Shows the package's screen, where it is bought.
	public void ClickBuy()
	{
		SingletonUnity<MenuUIManager>.Instance.RemoveDialog(7);
		UnityEngine.Object.Destroy(base.gameObject);
		SingletonUnity<MenuUIManager>.Instance.SetState1(MenuUIManager.UIState.SpecilaPackageInfoState, packageData);
	}

	public void ClickCancel()
	{
		// Removes dialog 7 and destroys this object; the countdown also calls this when it
		// expires.
		SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);
		SingletonUnity<MenuUIManager>.Instance.RemoveDialog(7);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void SetPackageData(PackageData data)
	{
		packageData = data;
		if (packageData != null && packageData.limitTime > 0)
		{
			endTime = PlayerDataManager.GetFirstStartGameTime(packageData.limitTime);
			isCounting = true;
		}
		SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.EVENT_LIMITTIMEOFFER, data.packageName, "Open");
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (isCounting)
		{
			UpdateTime();
		}
	}

	public void UpdateTime()
	{
		if (endTime >= DateTime.UtcNow)
		{
			remaining = endTime - DateTime.UtcNow;
			timeBuilder.Length = 0;
			// Days are folded into hours, so 1 day, 2 h, 5 min and 9 s shows as 26:05:09.
			TimeShowLabel.text = timeBuilder.AppendFormat(timeFormat, remaining.Hours + remaining.Days * 24, remaining.Minutes, remaining.Seconds).ToString();
		}
		else
		{
			// Destroy takes effect only at the end of the frame, so isCounting is still reset
			// afterwards.
			ClickCancel();
			isCounting = false;
		}
	}
}
