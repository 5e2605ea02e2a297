/*
 * Runs the loading screen for GameManger.NextSceneName. Update unloads unused assets and collects
 * garbage on the first frame, starts the asynchronous level load on the third, and cycles the
 * loading tip labels on every frame. Start hides the labels and fills the help label with a text
 * from DataManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class EmptyLoading : MonoBehaviour
{
    private AsyncOperation loadOperation;
    private float nextTipTime;
    private int frameCount;
    private int tipIndex;
    public UISprite DownLoadingSlider;
    public UILabel[] LoadTipsArray;
    public UILabel helpTipsLable;
    private float waitTime = 3f;

    private void Load()
    {
        if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName))
        {
            SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName);
        }
        Application.LoadLevel(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName);
    }

    private void ShowDownLoading()
    {
        // Uses real time, so Time.timeScale doesn't affect the tip cycle.
        if (this.nextTipTime < Time.realtimeSinceStartup)
        {
            // Every 0.3 seconds one more label turns on; after five are on, all are hidden and the
            // cycle restarts, so LoadTipsArray needs at least five entries.
            if (this.tipIndex >= 5)
            {
                this.tipIndex = 0;
                for (int i = 0; i < this.LoadTipsArray.Length; i++)
                {
                    this.LoadTipsArray[i].gameObject.SetActive(false);
                }
                this.nextTipTime = Time.realtimeSinceStartup + 0.3f;
            }
            else
            {
                this.LoadTipsArray[this.tipIndex].gameObject.SetActive(true);
                this.tipIndex++;
                this.nextTipTime = Time.realtimeSinceStartup + 0.3f;
            }
        }
    }

    private void Start()
    {
        this.frameCount = 0;
        this.tipIndex = 0;
        this.nextTipTime = Time.realtimeSinceStartup;
        for (int i = 0; i < this.LoadTipsArray.Length; i++)
        {
            this.LoadTipsArray[i].gameObject.SetActive(false);
        }
        TipsData tipsData = DataManager.GetTipsData();
        this.helpTipsLable.text = tipsData.GetContent();
    }

    private IEnumerator StartLoading()
    {
        SingletonDontDestoryUnity<AudioManager>.Instance.StopAll(1f);
        // The scene's assets go through AssetManager first whenever it reports it can load them.
        if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName))
        {
            SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName);
        }
        // The operation is kept in loadOperation, and the coroutine waits on it until the level
        // load finishes.
        this.loadOperation = Application.LoadLevelAsync(SingletonDontDestoryUnity<GameManger>.Instance.NextSceneName);
        yield return this.loadOperation;
    }

    private void Update()
    {
        this.frameCount++;
        // Frame 1 frees memory and frame 3 starts the load; each happens once, since frameCount
        // only grows.
        if (this.frameCount == 1)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else if (this.frameCount == 3)
        {
            base.StartCoroutine(this.StartLoading());
        }
        this.ShowDownLoading();
    }
}
