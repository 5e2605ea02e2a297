/*
 * Shows an energy meter as a row of half-transparent sprites and animates changes to it.
 * CreateSlider must run first: it builds one sprite per energy slot, scaled to the screen's aspect
 * ratio, and enables those below the current energy. UpdateSlider then moves the EnergyEffect
 * sprite over the changed slot, replays its tweens and, after 0.7 seconds, flashes the gained or
 * lost slots through FlashGained or FlashLost. Delays and fades run on real time, independent of
 * Time.timeScale.
 */
using System.Collections;
using UnityEngine;

public class EnergySlider : MonoBehaviour
{
    public UIAtlas allAtlas;
    public GameObject EnergyEffect;
    private float scaleX = 1f;
    private float scaleY = 1f;
    private float layoutWidth;
    private int currentEnergy;
    private int effectHeight;
    private int effectWidth;
    private string spriteName = "Mainplay_info_energy2";
    private UISprite effectSprite;
    private UISprite[] energySprites;
    private UITweener[] effectTweens;
    public float width = 10f;
    public float height = 22f;
    public float intervalWidth = 8f;
    public float startx = 0.5f;
    public float starty = 0.5f;

    /// <summary>
    /// Enables the new top slot, fades it in, out and in again (0.25, about 0.33 and 0.25 seconds),
    /// and leaves it at alpha 0.5, the level every lit slot uses.
    /// </summary>
    private IEnumerator FlashGained(float delay, int energy)
    {
        yield return WaitForRealSeconds(delay);
        this.energySprites[energy - 1].enabled = true;
        float alpha = 0f;
        int phase = 0;
        while (true)
        {
            switch (phase)
            {
                case 0:
                    alpha += RealTime.deltaTime * 4f;
                    if (alpha >= 1f)
                    {
                        alpha = 1f;
                        phase = 1;
                    }
                    break;

                case 1:
                    alpha -= RealTime.deltaTime * 3f;
                    if (alpha <= 0f)
                    {
                        alpha = 0f;
                        phase = 2;
                    }
                    break;

                case 2:
                    alpha += RealTime.deltaTime * 4f;
                    if (alpha >= 1f)
                    {
                        alpha = 1f;
                        this.energySprites[energy - 1].alpha = alpha * 0.5f;
                        yield break;
                    }
                    break;
            }
            this.energySprites[energy - 1].alpha = alpha * 0.5f;
            yield return null;
        }
    }

    public void CreateSlider(int maxEnergy, int energy)
    {
        this.effectTweens = this.EnergyEffect.GetComponentsInChildren<UITweener>();
        // layoutWidth grows with the aspect ratio; an 800 by 480 screen gives 800 / 480 * 7 ≈
        // 11.67 and a scaleX of about 0.0146.
        this.layoutWidth = (((float) Screen.width) / Screen.height) * 7f;
        this.energySprites = new UISprite[maxEnergy];
        this.scaleX = this.layoutWidth / 800f;
        // width, height and intervalWidth are scaled in place, so a second call scales them again.
        this.width *= this.scaleX;
        this.scaleY = 1f;
        this.intervalWidth *= this.scaleX;
        this.height *= this.scaleY;
        int spriteWidth = Mathf.CeilToInt(this.width);
        int spriteHeight = Mathf.CeilToInt(this.height);
        for (int i = 0; i < maxEnergy; i++)
        {
            UISprite item = NGUITools.AddSprite(base.gameObject, this.allAtlas, this.spriteName);
            item.color *= 0.5f;
            this.energySprites[i] = item;
            item.width = Mathf.CeilToInt(this.width);
            item.height = Mathf.CeilToInt(this.height);
            // Slot i is centred at (startx - 0.5) * layoutWidth + intervalWidth * i horizontally
            // and at starty * 480 vertically, each shifted by half the sprite size.
            item.SetRect((((this.startx - 0.5f) * this.layoutWidth) + (this.intervalWidth * i)) - (spriteWidth * 0.5f), (this.starty * 480f) - (spriteHeight * 0.5f), spriteWidth, spriteHeight);
            this.currentEnergy = energy;
            item.depth = 16;
            // Slots at or above energy start disabled; with energy 3, only slots 0 to 2 show.
            if ((energy - 1) < i)
            {
                item.enabled = false;
            }
        }
        this.effectSprite = this.EnergyEffect.GetComponent<UISprite>();
        this.effectHeight = this.effectSprite.height;
        this.effectWidth = this.effectSprite.width;
    }

    private void PlayEffect()
    {
        for (int i = 0; i < this.effectTweens.Length; i++)
        {
            this.effectTweens[i].ResetToBeginning();
            this.effectTweens[i].PlayForward();
        }
    }

    /// <summary>
    /// Fades the slots from energy up to previousEnergy out, in and out again, and leaves them at
    /// alpha 0, still enabled but invisible.
    /// </summary>
    private IEnumerator FlashLost(float delay, int energy, int previousEnergy)
    {
        yield return WaitForRealSeconds(delay);
        float alpha = 1f;
        int phase = 0;
        while (true)
        {
            switch (phase)
            {
                case 0:
                    alpha -= RealTime.deltaTime * 4f;
                    if (alpha <= 0f)
                    {
                        alpha = 0f;
                        phase = 1;
                    }
                    break;

                case 1:
                    alpha += RealTime.deltaTime * 3f;
                    if (alpha >= 1f)
                    {
                        alpha = 1f;
                        phase = 2;
                    }
                    break;

                case 2:
                    alpha -= RealTime.deltaTime * 4f;
                    if (alpha <= 0f)
                    {
                        alpha = 0f;
                        for (int i = energy; i < previousEnergy; i++)
                        {
                            this.energySprites[i].alpha = alpha * 0.5f;
                        }
                        yield break;
                    }
                    break;
            }
            for (int j = energy; j < previousEnergy; j++)
            {
                this.energySprites[j].alpha = alpha * 0.5f;
            }
            yield return null;
        }
    }

    public void UpdateSlider(int energy)
    {
        // The effect keeps its original size times the larger scale factor.
        float scaledWidth = this.effectWidth * Mathf.Max(this.scaleX, this.scaleY);
        float scaledHeight = this.effectHeight * Mathf.Max(this.scaleX, this.scaleY);
        if (this.currentEnergy > energy)
        {
            float slot = this.currentEnergy - 1;
            // A drop of exactly two centres the effect between the two lost slots: going from 5 to
            // 3 puts it at slot 3.5, between slots 3 and 4. Larger drops mark only the top lost
            // slot.
            if ((this.currentEnergy - energy) == 2)
            {
                slot -= 0.5f;
            }
            this.effectSprite.SetRect((((this.startx - 0.5f) * this.layoutWidth) - (scaledWidth * 0.5f)) + (this.intervalWidth * slot), (this.starty * 480f) - (scaledHeight * 0.5f), scaledWidth, scaledHeight);
            this.PlayEffect();
            base.StartCoroutine(this.FlashLost(0.7f, energy, this.currentEnergy));
        }
        else if (this.currentEnergy < energy)
        {
            // The effect marks the new top slot, index energy - 1.
            float newSlot = energy - 1;
            this.effectSprite.SetRect((((this.startx - 0.5f) * this.layoutWidth) - (scaledWidth * 0.5f)) + (this.intervalWidth * newSlot), (this.starty * 480f) - (scaledHeight * 0.5f), scaledWidth, scaledHeight);
            this.PlayEffect();
            // Slots between the old value and the new top are lit at once; the top one is flashed
            // in by FlashGained.
            for (int i = this.currentEnergy; i < (energy - 1); i++)
            {
                this.energySprites[i].enabled = true;
                this.energySprites[i].alpha = 0.5f;
            }
            base.StartCoroutine(this.FlashGained(0.7f, energy));
        }
        // Stored at once, so a call made during the 0.7-second delay measures from the new value
        // while the earlier flash still runs.
        this.currentEnergy = energy;
    }

    /// <summary>
    /// Yields frames until the given seconds of Time.realtimeSinceStartup have passed.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < (startTime + seconds))
        {
            yield return null;
        }
    }
}
