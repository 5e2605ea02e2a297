/*
 * Fills a scrollable grid with one item per package when the menu enters SpecialOfferState, and
 * destroys those items when it leaves. Awake hooks MenuUIManager's enter and exit events only if
 * the manager already exists, and OnDestroy unhooks them. Each item is instantiated from the
 * "Item" resource as a child of the grid and receives its PackageData through its ItemClick
 * component.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpecialOffers : MonoBehaviour
{
	public UIGrid uiGrid;
	public UIScrollView uiScrollView;

	private List<PackageData> packages;

	/// <summary>
	/// Spawned item objects, which this component destroys when the menu leaves the offer state.
	/// </summary>
	private List<GameObject> items = new List<GameObject>();

	private void Awake()
	{
		if (SingletonUnity<MenuUIManager>.HasInstance)
		{
			MenuUIManager exitManager = SingletonUnity<MenuUIManager>.Instance;
			exitManager.ExitState = (System.Action<MenuUIManager.UIState, int>)System.Delegate.Combine(exitManager.ExitState, new System.Action<MenuUIManager.UIState, int>(ExitState));
			MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
			enterManager.EnterFourParmState = (System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)System.Delegate.Combine(enterManager.EnterFourParmState, new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1));
		}
	}

	public void ClickBuy(GameObject target)
	{
	}

	public void ClickShow(GameObject target)
	{
	}

	private void EnterState1(MenuUIManager.UIState newState, MenuUIManager.UIState oldState, object firstParam, object secondParam)
	{
		if (newState == MenuUIManager.UIState.SpecialOfferState)
		{
			SingletonUnity<UITopMenu>.Instance.SetEnableOptions(false);
			InitItem();
		}
	}

	private void ExitState(MenuUIManager.UIState state, int param)
	{
		if (state != MenuUIManager.UIState.SpecialOfferState)
		{
			return;
		}
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			// Unity's overloaded == treats destroyed objects as null, so items already destroyed
			// elsewhere are skipped.
			if (items[i] != null)
			{
				Object.Destroy(items[i]);
			}
		}
		items.Clear();
	}

	private void InitItem()
	{
		packages = DataManager.GetPackageDataList();
		int count = packages.Count;
		// Clears only the references; objects left over from an earlier fill are not destroyed
		// here.
		items.Clear();
		GameObject prefab = Resources.Load("Item") as GameObject;
		for (int i = 0; i < count; i++)
		{
			GameObject item = NGUITools.AddChild(uiGrid.gameObject, prefab);
			item.name = "Item" + i;
			items.Add(item);
			PackageData packageData = packages[i];
			item.GetComponent<ItemClick>().InitItem(packageData);
		}
		// The grid is laid out after all children exist, and then the scroll view position is
		// reset to match the new content.
		uiGrid.Reposition();
		uiScrollView.ResetPosition();
	}

	private void OnDestroy()
	{
		if (SingletonUnity<MenuUIManager>.HasInstance)
		{
			MenuUIManager exitManager = SingletonUnity<MenuUIManager>.Instance;
			exitManager.ExitState = (System.Action<MenuUIManager.UIState, int>)System.Delegate.Remove(exitManager.ExitState, new System.Action<MenuUIManager.UIState, int>(ExitState));
			MenuUIManager enterManager = SingletonUnity<MenuUIManager>.Instance;
			enterManager.EnterFourParmState = (System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>)System.Delegate.Remove(enterManager.EnterFourParmState, new System.Action<MenuUIManager.UIState, MenuUIManager.UIState, object, object>(EnterState1));
		}
	}
}
