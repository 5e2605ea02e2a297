/*
 * Plays an NGUI sprite sequence made of the atlas sprites whose names start with namePrefix,
 * sorted by length and then by text. Each cycle shows the frames at framesPerSecond with alpha
 * 0.5. Between cycles the sprite is hidden for cycleDelay seconds, after which it repeats or stops
 * according to loop. Start builds the list and schedules the first cycle, and Update advances one
 * frame each time a frame period has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimationFixed : MonoBehaviour
{
	public int framesPerSecond
	{
		get
		{
			return mFPS;
		}
		set
		{
			mFPS = value;
		}
	}

	public bool isPlaying
	{
		get
		{
			return mActive;
		}
	}

	public bool loop
	{
		get
		{
			return mLoop;
		}
		set
		{
			mLoop = value;
		}
	}

	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	public int frames
	{
		get
		{
			return mSpriteNames.Count;
		}
	}

	public bool showNow;

	public float cycleDelay;

	public float startDelay;

	private float lastAnimationTime;

	public int mFPS = 30;

	public string mPrefix = string.Empty;

	public bool mLoop = true;

	private bool mActive = true;

	private List<string> mSpriteNames = new List<string>();

	private float mDelta;

	private int mIndex;

	private UISprite mSprite;

	/// <summary>
	/// Comparing length first puts frame2 before frame10 without zero padding.
	/// </summary>
	private int namePrefixComparer(string a1, string a2)
	{
		if (a1.Length > a2.Length)
		{
			return 1;
		}
		if (a1.Length < a2.Length)
		{
			return -1;
		}
		return a1.CompareTo(a2);
	}

	private void RebuildSpriteList()
	{
		if (mSprite == null)
		{
			mSprite = GetComponent<UISprite>();
		}
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> spriteList = mSprite.atlas.spriteList;
			int i = 0;
			for (int count = spriteList.Count; i < count; i++)
			{
				UISpriteData spriteData = spriteList[i];
				if (string.IsNullOrEmpty(mPrefix) || spriteData.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(spriteData.name);
				}
			}
			mSpriteNames.Sort(namePrefixComparer);
		}
	}

	/// <summary>
	/// Restarts from the first frame and re-enables playback after a non-looping run has stopped
	/// it.
	/// </summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
	}

	private void Start()
	{
		RebuildSpriteList();
		if (!showNow)
		{
			// Without showNow, the first cycle starts startDelay seconds after Start, and each
			// later cycle waits cycleDelay after the previous one ends.
			lastAnimationTime = Time.time + (startDelay - cycleDelay);
		}
		else
		{
			lastAnimationTime = 0f;
		}
	}

	private void Update()
	{
		// A stopped animation, fewer than two frames, edit mode or a zero frame rate all hide the
		// sprite.
		if (!mActive || mSpriteNames.Count <= 1 || !Application.isPlaying || !(mFPS > 0f))
		{
			mSprite.alpha = 0f;
		}
		else if (Time.time > lastAnimationTime + cycleDelay || lastAnimationTime <= 0f)
		{
			mDelta += Time.deltaTime;
			float frameTime = 1f / mFPS;
			if (frameTime < mDelta)
			{
				mDelta = ((frameTime <= 0f) ? 0f : (mDelta - frameTime));
				if (mActive && mIndex < mSpriteNames.Count)
				{
					mSprite.alpha = 0.5f;
					mSprite.spriteName = mSpriteNames[mIndex];
				}
				// mIndex reaching Count marks the end of a cycle: the index resets, the delay
				// timer restarts, and with loop off mActive becomes false and playback stops. For
				// example, 10 frames take 11 frame periods, the last one for this reset.
				if (mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					mActive = loop;
					mDelta = 0f;
					lastAnimationTime = Time.time;
				}
				else
				{
					mIndex++;
				}
			}
		}
		else
		{
			mSprite.alpha = 0f;
		}
	}
}
