/*
 * Builds animal instances from AnimalData and keeps a pool of retired instances per AnimalName, so
 * they can be reused instead of instantiated again. The pooled CreateAnim overloads first pool
 * animals that died more than 5 seconds ago. They then take the first live pooled entry or
 * instantiate the prefab named by resName, and apply the skin, horn, data, place and region.
 * DestroyAnimal puts an animal into its pool, hides it and moves it out of view. Each AssetBase
 * the factory touches is recorded in loadedAssets or loadedTextures, so Unload and UnloadTexture
 * can release them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//动物工厂类
public class AnimalFactroy : Singleton<AnimalFactroy>
{
    //对象池
    private Dictionary<string, List<Animal>> animalPool = new Dictionary<string, List<Animal>>();
    /// <summary>
    /// Model and horn assets loaded through this factory; Unload releases them with UnLoad(true).
    /// </summary>
    private List<AssetBase> loadedAssets = new List<AssetBase>();
    /// <summary>
    /// Skin texture assets; UnloadTexture releases them with UnLoad(false).
    /// </summary>
    private List<AssetBase> loadedTextures = new List<AssetBase>();

    private void ChangeAnimalHorn(GameObject animalObject, AnimalData animalData)
    {
        #region 程序Copy修改

        // Horns are skipped at the Low performance level or when hornType is empty, so the prefab
        // keeps whatever horn it was built with.
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.Low && !string.IsNullOrEmpty(animalData.hornType))
        {
            // The horn node is the first descendant, in breadth-first order, whose name contains
            // resName + "_horn"; without one nothing changes.
            Transform hornNode = this.FindChild(animalObject.transform, animalData.resName + "_horn");
            if (hornNode != null)
            {
                this.DestroyChildren(hornNode);
                // The old horn is always removed first, so a hornType containing "null" leaves the
                // animal hornless.
                if (!animalData.hornType.Contains("null"))
                {
                    AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(animalData.hornType);
                    if (asset != null)
                    {
                        if (!this.loadedAssets.Contains(asset))
                        {
                            this.loadedAssets.Add(asset);
                        }
                        if (!asset.IsLoaded)
                        {
                            asset.Load();
                        }
                        // A fresh horn clone is attached with zero local position and rotation and
                        // unit scale, so it sits exactly on the horn node.
                        GameObject horn = this.LoadAsset(animalData.hornType);
                        horn.transform.parent = hornNode;
                        horn.transform.localPosition = Vector3.zero;
                        horn.transform.localEulerAngles = Vector3.zero;
                        horn.transform.localScale = Vector3.one;
                    }
                }
            }
        }

        #endregion
    }

    private void ChangeAnimalTexture(GameObject animalObject, AnimalData animalData)
    {
        #region 程序Copy修改

        // Skins follow the same rule as horns: none at the Low performance level or with an empty
        // texture name.
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.Low && !string.IsNullOrEmpty(animalData.texture))
        {
            AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(animalData.texture);
            if (asset != null)
            {
                if (!this.loadedTextures.Contains(asset))
                {
                    this.loadedTextures.Add(asset);
                }
                if (!asset.IsLoaded)
                {
                    asset.Load();
                }
                Texture texture = asset.LoadAsset(animalData.texture) as Texture;
                if (texture != null)
                {
                    // The skin goes onto the Renderer of the direct child named exactly resName. A
                    // missing texture or child leaves the model unchanged.
                    Transform model = animalObject.transform.Find(animalData.resName);
                    if (model != null)
                    {
                        // Renderer.material gives this renderer its own material copy, so the skin
                        // does not change other animals built from the same prefab.
                        model.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Always instantiates a new model; it neither uses the pool nor sets data, place or region.
    /// Null data gives null.
    /// </summary>
    public Animal CreateAnim(AnimalData animalData)
    {
        if (animalData == null)
        {
            return null;
        }

        //动物模型的文件名
        string resName = animalData.resName;

        //new 这个文件的资源
        GameObject animalObject = this.LoadAsset(resName);

        //换动物模型的皮肤
        this.ChangeAnimalTexture(animalObject, animalData);

        //换动物模型的角
        this.ChangeAnimalHorn(animalObject, animalData);
        return animalObject.GetComponent<Animal>();
    }

    public Animal CreateAnim(AnimalData animalData, Node node)
    {
        // Region index 0 is used when none is given.
        return CreateAnim(animalData, node, 0);
    }

    /// <summary>
    /// Takes an instance from the pool when there is one, otherwise builds a new model; regionIndex
    /// is stored on the animal.
    /// </summary>
    public Animal CreateAnim(AnimalData animalData, Node node, int regionIndex)
    {
        if (animalData == null)
        {
            return null;
        }
        List<Animal> pool = null;
        Animal animal = null;
        // Pooling dead animals first lets a body that died over 5 seconds ago be reused by this
        // same call.
        this.RecyleDieAnimal();
        if (this.animalPool.TryGetValue(animalData.AnimalName, out pool) && pool != null)
        {
            int taken = 0;
            int poolCount = pool.Count;
            // The loop runs at most the pool's starting size and takes entries from the front.
            // Null entries, which destroyed Unity objects compare equal to, are dropped, and the
            // first live one is reset with Recycle.
            while (taken++ < poolCount)
            {
                animal = pool[0];
                pool.RemoveAt(0);
                if (animal != null)
                {
                    animal.Recycle();
                    break;
                }
            }
        }
        // An empty pool, or one holding only null entries, falls back to instantiating resName.
        if (animal == null)
        {
            string resName = animalData.resName;
            GameObject animalObject = this.LoadAsset(resName);
            animal = animalObject.GetComponent<Animal>();
        }
        this.ChangeAnimalTexture(animal.gameObject, animalData);
        this.ChangeAnimalHorn(animal.gameObject, animalData);
        // Skin, horn, data and position are set again on a reused animal as well, because a pooled
        // instance may have been skinned for another AnimalData with the same AnimalName.
        animal.SetAnimalData(animalData);
        animal.SetPlace(node);
        animal.RegionIndex = regionIndex;
        return animal;
    }

    //考虑到最大的值
    public Animal CreateAnim(AnimalData animalData, Node node, int regionIndex, int maxCount)
    {
        List<Animal> all = ListedUnity<Animal>.List;
        // maxCount only limits new instantiation. With maxCount 10 and 10 listed animals, a pooled
        // animal is still returned, but an empty pool gives null.
        bool canCreate = true;
        if (all != null && all.Count >= maxCount)
        {
            canCreate = false;
        }

        if (animalData == null)
        {
            return null;
        }
        List<Animal> pool = null;
        Animal animal = null;
        this.RecyleDieAnimal();
        if (this.animalPool.TryGetValue(animalData.AnimalName, out pool) && pool != null)
        {
            int taken = 0;
            int poolCount = pool.Count;
            while (taken++ < poolCount)
            {
                animal = pool[0];
                pool.RemoveAt(0);
                if (animal != null)
                {
                    animal.Recycle();
                    break;
                }
            }
        }
        if (animal == null)
        {
            if (!canCreate)
            {
                return null;
            }
            string resName = animalData.resName;
            GameObject animalObject = this.LoadAsset(resName);
            animal = animalObject.GetComponent<Animal>();
        }
        this.ChangeAnimalTexture(animal.gameObject, animalData);
        this.ChangeAnimalHorn(animal.gameObject, animalData);
        animal.SetAnimalData(animalData);
        animal.SetPlace(node);
        animal.RegionIndex = regionIndex;
        return animal;
    }

    public void DestroyAllAnimal()
    {
        List<Animal> animals = ListedUnity<Animal>.List;
        // Each listed animal is sent to DestroyAnimal with moveDown set.
        for (int index = 0; index < animals.Count; ++index)
        {
            DestroyAnimal(animals[index]);
        }
    }

    //使用对象池管理动物模型, 不断Recyle, 就不会new, 节约内存
    public void DestroyAnimal(Animal animal)
    {
        this.DestroyAnimal(animal, true);
    }

    //Recyle 时将动物模型数据保存到对象池, 然后修改动物模型位置, 等到 CreateAnim 再重用动物模型
    public void DestroyAnimal(Animal animal, bool moveDown)
    {
        // The pool key comes from animal.Data, so SetAnimalData must already have run on this
        // animal.
        string animalName = animal.Data.AnimalName;
        List<Animal> pool = null;
        if (this.animalPool.TryGetValue(animalName, out pool))
        {
            if (!pool.Contains(animal))
            {
                pool.Add(animal);
            }
        }
        else
        {
            pool = new List<Animal>();
            pool.Add(animal);
            this.animalPool.Add(animalName, pool);
        }
        // Infrared highlighting is switched off before hiding, so a reused animal starts without
        // it.
        InfraredManager infrared = animal.GetComponent<InfraredManager>();
        if (infrared != null)
        {
            infrared.SetInfrared(false);
        }

        //移除动物死亡的阴影
        SingletonUnity<ViewManager>.Instance.RemoveDieShadow(animal);

        // A pooled animal stays marked dead; CreateAnim calls Recycle on it before reuse.
        animal.IsAlive = false;
        animal.isStartLastShow = true;

        // Ground animals with moveDown sink 100 units from where they stand. Birds, and any animal
        // when moveDown is false, jump to a fixed point 80000 units below the origin.
        if (animal.Data.animalType != AnimalData.AnimalType.Bird && moveDown)
        {
            var animalTransform = animal.gameObject.transform;
            animalTransform.position += Vector3.down * 100f;
        }
        else
        {
            animal.gameObject.transform.position = new Vector3(0f, -80000f, 0f);
        }
        //将动物模型不显示
        animal.gameObject.active = false;
    }

    //清理子节点
    private void DestroyChildren(Transform parent)
    {
        // Destroy only takes effect at the end of the frame, so each child is also detached.
        // Without that, childCount would never fall and the loop would not end.
        while (parent.childCount != 0)
        {
            UnityEngine.Object.Destroy(parent.GetChild(0).gameObject);
            parent.GetChild(0).parent = null;
        }
    }

    //动物模型下查找角的模型
    public Transform FindChild(Transform root, string childName)
    {
        // Breadth-first search using a list as its queue. The root itself is tested first, and the
        // match is by substring, so "Deer_horn" also matches "RedDeer_horn_01". Returns null when
        // no node matches.
        List<Transform> queue = new List<Transform>();
        queue.Add(root);
        while (queue.Count != 0)
        {
            Transform current = queue[0];
            queue.RemoveAt(0);
            if (current.gameObject.name.Contains(childName))
            {
                queue.Clear();
                return current;
            }
            for (int i = 0; i < current.childCount; i++)
            {
                queue.Add(current.GetChild(i));
            }
        }
        return null;
    }

    //加载动物资源
    public GameObject LoadAsset(string assetName)
    {
        //根据名字在 AssetManager 中找到相应的 AssetBase
        AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(assetName);
        // An asset name unknown to AssetManager returns null.
        if (asset == null)
        {
            return null;
        }
        // Each asset used is recorded once, so Unload can release it later.
        if (!this.loadedAssets.Contains(asset))
        {
            this.loadedAssets.Add(asset);
        }
        if (!asset.IsLoaded)
        {
            asset.Load();
        }
        // The loaded prefab itself is never placed in the scene; each call returns a new clone.
        GameObject original = asset.LoadAsset(assetName) as GameObject;
        return UnityEngine.Object.Instantiate<GameObject>(original);
    }

    /// <summary>
    /// Pools every animal whose IsAlive is false and whose KillTime time is more than 5 seconds
    /// old.
    /// </summary>
    public void RecyleDieAnimal()
    {
        List<Animal> all = ListedUnity<Animal>.List;
        for (int index = 0; index < all.Count; ++index)
        {
            // Time.time drives the wait: an animal killed at 10.0 is pooled by any call after
            // 15.0.
            if (!all[index].IsAlive && Time.time - all[index].KillTime > 5f)
            {
                this.DestroyAnimal(all[index]);
            }
        }
    }

    /// <summary>
    /// Picks the animal with the largest age based on SpawnTime, among those older than 5 seconds;
    /// with none that old, nothing is recycled.
    /// </summary>
    public void RecyleLiveTimeLongestAnimal()
    {
        List<Animal> animals = ListedUnity<Animal>.List;
        Animal animal = null;
        float longestAge = 5f;
        for (int i = 0; i < animals.Count; i++)
        {
            // longestAge starts at 5 and rises with each older animal, so with ages 3, 7 and 12
            // seconds the 12-second one is pooled. It is pooled whether alive or dead.
            if (Time.time - animals[i].SpawnTime > longestAge)
            {
                longestAge = Time.time - animals[i].SpawnTime;
                animal = animals[i];
            }
        }
        if (animal != null)
        {
            this.DestroyAnimal(animal);
        }
    }

    public void Unload()
    {
        // The pool dictionary is only emptied here; the animal objects it held are not destroyed
        // by this method.
        this.animalPool.Clear();
        for (int i = 0; i < this.loadedAssets.Count; i++)
        {
            if (this.loadedAssets[i] != null)
            {
                // Models and horns get UnLoad(true), while textures get UnLoad(false) in
                // UnloadTexture.
                this.loadedAssets[i].UnLoad(true);
            }
        }
        this.loadedAssets.Clear();
        this.UnloadTexture();
    }

    public void UnloadTexture()
    {
        for (int i = 0; i < this.loadedTextures.Count; i++)
        {
            if (this.loadedTextures[i] != null)
            {
                this.loadedTextures[i].UnLoad(false);
            }
        }
        this.loadedTextures.Clear();
    }
}
