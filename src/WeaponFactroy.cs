using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the weapon models of a level from the weapon's bundle or local asset (AssetManager, the
/// asset named like the weapon) and unloads them when the level is left.
/// </summary>
public class WeaponFactroy : Singleton<WeaponFactroy>
{
    private List<AssetBase> currentUse = new List<AssetBase>();

    public GameObject CreateWeapon(string weaponName)
    {
        AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(weaponName);
        if (asset == null)
        {
            return null;
        }
        if (!this.currentUse.Contains(asset))
        {
            this.currentUse.Add(asset);
        }
        GameObject prefab = SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset(asset, weaponName) as GameObject;
        return prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : null;
    }

    public void UnloadCurrentUse()
    {
        for (int i = 0; i < this.currentUse.Count; i++)
        {
            this.currentUse[i].UnLoad(true);
        }
        this.currentUse.Clear();
    }
}
