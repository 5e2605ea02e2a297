/*
 * Shows one package's details, contents and price, and handles its purchase. The menu manager
 * raises EnterFourParmState with the package as firstParam. EnterState1 stores it, fills the
 * labels in InitInfo and builds one row per content kind in InitItem. ExitState destroys those
 * rows. ClickBuy reads the stored package to view an owned weapon, start a real-money purchase, or
 * spend diamonds. UpdatePackInfo refreshes only the labels, and only when it receives the package
 * already shown.
 */
using UnityEngine;  
using System.Collections.Generic;

public class UIPackageInfo : MonoBehaviour
{
	public UIGrid uiGrid;
	public UIScrollView uiScrollView;
	public UICenterOnChild uiCenterOnChild;
	
	public UILabel PackageNameLabel;
   public UILabel CostLabel;
   public UISprite DiamondIcon;
   public UILabel DiamondUILabel;
	public UISprite OrginalIcon;
	public UILabel OrginalPrice;
	public GameObject OrginalObject;
	public GameObject ButtonObject;
	List<GameObject> packageItems = new List<GameObject>();
	private string[] prices = new string[]{"$4.99","$9.99","$19.99","$29.99"};
	/// <summary>
	/// Set only by EnterState1. ClickBuy, InitInfo and InitItem read it without a null check, so
	/// the state must have been entered with a non-null package at least once.
	/// </summary>
	PackageData packageData;
	
	void Awake ()
   {
      // Subscribed for the object's lifetime; OnDestroy removes both handlers.
      MenuUIManager.Instance.ExitState += ExitState;
      MenuUIManager.Instance.EnterFourParmState += new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1);
   }
	
	/// <summary>
	/// The three branches follow the same order as InitInfo, so the button does what its label
	/// shows: view when owned, dollars when dollarCost is 0 or more, otherwise diamonds.
	/// </summary>
	public void ClickBuy()
	{
		if(packageData.isHaveBuy)
		{
			int classIndex=packageData.weaponClass;
			MenuUIManager.Instance.SetState1(MenuUIManager.UIState.ShopShowWeaponState,MenuUIManager.UIState.UnknowState,classIndex,packageData);
		}
		else if(packageData.dollarCost>-1)
		{
         // Any name containing "Newbie" uses purchase id 12; every other dollar package uses 13.
         if (packageData.packageName.Contains("Newbie"))
            GameManger.Instance.Purchase(12);
         else 
            GameManger.Instance.Purchase(13);
		}
		else
		{
			// A negative result is treated as a shortfall, and its magnitude goes to the buy
			// dialog: -20 opens it with 20.
			int left = PlayerDataManager.UseCoinsTwo(packageData.diamondCost);
		   if (left < 0)
			{
				UITopMenu.Instance.OpenBuyCoinDialog(1,-left);
			}
			else
			{
            // Falls back to the weapon name when the package has no name of its own.
            if (!string.IsNullOrEmpty(packageData.packageName))
               MenuUIManager.Instance.PackageBuyOk(packageData.packageName);
				else
               MenuUIManager.Instance.PackageBuyOk(packageData.weaponName);
			}
		}
	}
	void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
	{
		if (newState == MenuUIManager.UIState.SpecilaPackageInfoState)
		{
			// A null firstParam keeps the previous package, so re-entering the state redisplays
			// it.
			if(firstParam!=null)
			   packageData = (PackageData)firstParam;
			
			UITopMenu.Instance.SetEnableOptions(false);
			InitInfo();
			InitItem();
		}
	}
	
	void ExitState(MenuUIManager.UIState state, int param)
	{
		if (state == MenuUIManager.UIState.SpecilaPackageInfoState)
		{
			// Destroys every row spawned by InitItem so the next entry starts with an empty grid.
			for(int i=0;i<packageItems.Count;i++)
			{
				if(packageItems[i]!=null)
					Destroy(packageItems[i]);
			}
			packageItems.Clear();
		}
	}
	
	
	void InitInfo()
	{
	   
		// With both costs negative there is no price, so the buy button is hidden. The
		// original-price object stays hidden in both cases.
		if(packageData.dollarCost<0&&packageData.diamondCost<0)
		{
         OrginalObject.SetActive(false);
         ButtonObject.SetActive(false);
		}
		else
		{
		   OrginalObject.SetActive(false);
		   ButtonObject.SetActive(true);
		}
		
		// Both widgets are re-enabled first because the branches below hide one or the other, and
		// this view is reused across packages.
		NGUITools.SetActive(DiamondIcon.gameObject, true);
      NGUITools.SetActive(CostLabel.gameObject, true);
      // The localization key is the name without spaces: "Newbie Pack" looks up "NewbiePack".
      PackageNameLabel.text = LocalizationText.GetLocalizeTextByKey(packageData.packageName.Replace(" ", string.Empty));
		if (packageData.isHaveBuy)
      {
         CostLabel.text = LocalizationText.GetLocalizeTextByKey("BtnView");         

         if (!string.IsNullOrEmpty(packageData.weaponName))
            NGUITools.SetActive(DiamondIcon.gameObject, false);
      }
      else if (packageData.dollarCost > -1)
      {
         // Dollar prices show only CostLabel; the original price gets a "$ " prefix and no icon.
         NGUITools.SetActive(DiamondIcon.gameObject, false);

         OrginalPrice.text = "$ " + packageData.originalP.ToString();
         OrginalIcon.enabled = false;

      }
      else
      {
         // Diamond prices hide CostLabel and show the amount next to the diamond icon.
         NGUITools.SetActive(CostLabel.gameObject, false);
         DiamondUILabel.text = packageData.diamondCost.ToString();
         OrginalPrice.text = packageData.originalP.ToString();
         OrginalIcon.enabled = true;
      }
	}

	/// <summary>
	/// Adds one row per non-empty content kind, in a fixed order. Each row gets a type code from 0
	/// to 5, and its name comes from a running counter. For example, a weapon plus coins gives
	/// Item0 (type 0) and Item1 (type 5).
	/// </summary>
	void InitItem()
	{
	   
		// Only empties the list. Rows from an earlier entry must already have been destroyed by
		// ExitState.
		packageItems.Clear();
		GameObject prefab = Resources.Load("PackageInfoItem") as GameObject;
		int index=0;
		if(!string.IsNullOrEmpty(packageData.weaponName))
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject,prefab);
			item.name="Item"+(index++);
			packageItems.Add(item);
			item.GetComponent<PackageInfoItem>().Init(packageData,0);
		}
		
		if(packageData.drinkCount>0)
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject,prefab);
			item.name="Item"+(index++);
			packageItems.Add(item);
			item.GetComponent<PackageInfoItem>().Init(packageData,1);
		}
		
		if(packageData.batteryCount>0)
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject,prefab);
			item.name="Item"+(index++);
			packageItems.Add(item);
			item.GetComponent<PackageInfoItem>().Init(packageData,2);
		}
		
		if(packageData.summonerCount>0)
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject,prefab);
			item.name="Item"+(index++);
			packageItems.Add(item);
			item.GetComponent<PackageInfoItem>().Init(packageData,3);
		}
		
		if (packageData.diamondCount > 0)
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject, prefab);
			item.name = "Item" + (index++);
			packageItems.Add(item);
			item.GetComponent<PackageInfoItem>().Init(packageData, 4);
		}

      if (packageData.CoinCount > 0)
      {
         GameObject item = NGUITools.AddChild(uiGrid.gameObject, prefab);
         item.name = "Item" + (index++);
         packageItems.Add(item);
         item.GetComponent<PackageInfoItem>().Init(packageData, 5);
      }
		// The grid is arranged first so the scroll view resets against the final layout.
		uiGrid.Reposition();
		uiScrollView.ResetPosition();
	}
	
	void OnDestroy()
   {
      if (MenuUIManager.HasInstance)
      {
         MenuUIManager.Instance.ExitState -= ExitState;
         MenuUIManager.Instance.EnterFourParmState -= new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1);
      }
   }

	/// <summary>
	/// Reference comparison: this is ignored unless the exact package object is the one on screen.
	/// Rows are not rebuilt.
	/// </summary>
	public void UpdatePackInfo(PackageData _packageData)
	{
		if (packageData == _packageData)
		{
			InitInfo();
		}
	}
}
