/*
 * Plays eight NGUI tweeners in four timed waves each time the object is enabled: OnEnable rewinds
 * every tweener and restarts the clock, and Update moves stage from 0 to 4, starting one wave once
 * elapsed reaches that wave's delay.
 */
using UnityEngine;

public class BloodEffect : MonoBehaviour
{
	private void Awake()
	{
		this.widget = base.gameObject.GetComponent<UIWidget>();
	}

	private void OnEnable()
	{
		this.FirstTweener1.ResetToBeginning();
		this.FirstTweener2.ResetToBeginning();
		this.SecondTweener1.ResetToBeginning();
		this.SecondTweener2.ResetToBeginning();
		this.SecondTweener3.ResetToBeginning();
		this.ThirdTweener1.ResetToBeginning();
		this.ThirdTweener2.ResetToBeginning();
		this.UIWidgerTweener.ResetToBeginning();
		this.stage = 0;
		this.elapsed = 0f;
	}

	/// <summary>
	/// Delays count from enable, not from the previous wave, so SetTime(0.2f, 0.5f, 1f, 1.5f)
	/// starts the waves at 0.2, 0.5, 1 and 1.5 seconds.
	/// </summary>
	public void SetTime(float firstTime, float secondTime, float thirdTime, float widgetTime)
	{
		this.firstDelay = firstTime;
		this.secondDelay = secondTime;
		this.thirdDelay = thirdTime;
		this.widgetDelay = widgetTime;
	}

	private void Update()
	{
		this.elapsed += Time.deltaTime;
		int currentStage = this.stage;
		// Only one stage is handled per frame, so a delay no larger than the one before it starts
		// its wave on the next frame. Stage 4 matches no branch, and nothing more plays until the
		// next enable.
		if (currentStage != 0)
		{
			if (currentStage != 1)
			{
				if (currentStage != 2)
				{
					if (currentStage == 3 && this.elapsed >= this.widgetDelay)
					{
						this.UIWidgerTweener.Play();
						this.stage = 4;
					}
				}
				else if (this.elapsed >= this.thirdDelay)
				{
					this.ThirdTweener1.Play();
					this.ThirdTweener2.Play();
					this.stage = 3;
				}
			}
			else if (this.elapsed >= this.secondDelay)
			{
				this.SecondTweener1.Play();
				this.SecondTweener2.Play();
				this.SecondTweener3.Play();
				this.stage = 2;
			}
		}
		else if (this.elapsed >= this.firstDelay)
		{
			this.FirstTweener1.Play();
			this.FirstTweener2.Play();
			this.stage = 1;
		}
	}

	public UITweener FirstTweener1;

	public UITweener FirstTweener2;

	public UITweener SecondTweener1;

	public UITweener SecondTweener2;

	public UITweener SecondTweener3;

	public UITweener ThirdTweener1;

	public UITweener ThirdTweener2;

	public UITweener UIWidgerTweener;

	private float firstDelay;

	private float secondDelay;

	private float thirdDelay;

	private float widgetDelay;

	private float elapsed;

	private int stage;

	private UIWidget widget;
}
