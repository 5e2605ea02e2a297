/*
 * Plays named audio clips through a fixed pool of ten AudioSources, which Update moves to the main
 * camera's position and rotation every frame. A clip is looked up by name in the inspector list
 * first, and otherwise loaded from AssetManager, with loaded assets kept in a recency list that
 * unloads the oldest. Timed effects (delayed start, fade in, fade out, pitch slide, repeating cue)
 * are AudioEvent records in activeEvents. Update advances them each frame unless paused and
 * recycles finished ones into eventPool. Every play call is gated by a PlayerDataManager setting
 * for music or for sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public class AudioManager : SingletonDontDestoryUnity<AudioManager>
{
    /// <summary>
    /// Inspector-assigned clips, which InitClips indexes by clip name into clipMap during Awake.
    /// </summary>
    public AudioClip[] audioClips;

    /// <summary>
    /// Number of sources InitSources creates. GetAudioSource also uses SourceCount - 1 as the index
    /// to take over when all sources are busy, so it must match the pool size.
    /// </summary>
    private const int SourceCount = 10;

    /// <summary>
    /// AddClipsLoad unloads the oldest entry only when the count already exceeds this, so the list
    /// settles at eleven assets.
    /// </summary>
    private const int MaxLoadedAssets = 10;

    /// <summary>
    /// Set by Pause and cleared by Resume. While it is true, Update skips all event processing, so
    /// delays, fades, pitch slides and clocks freeze.
    /// </summary>
    private bool isPaused;

    /// <summary>
    /// Cached from Camera.main in Awake; UpdateAudioPos copies its position and rotation onto every
    /// source.
    /// </summary>
    private Transform cameraTransform;

    /// <summary>
    /// Clip names handed to PlayMusic and PlaySound by callers. Each must match an inspector clip
    /// name or an asset name known to AssetManager, or GetClips returns null and nothing plays.
    /// </summary>
    public static string BG_MUSIC_MENU = "animalMenu";

    public static string CLAIM_INFO = "UI_success";

    public static string UI_FAIL = "UI_fail";

    public static string PLAYER_FS_CATWALK = "player_fs_catwalk_3";

    public static string ANIMAL_BITE = "Animal_bite";

    public static string MELEE_USE = "Melee_use";

    public static string ANIMAL_ATTACK = "Animal_attack";

    public static string UI_TIME_UP = "UI_timeup";

    public static string SIGHT_USE = "Sight_use";

    public static string UI_WEAPON_IR = "UI_weapon_IR";

    public static string ANIMAL_ATTACK_BUTTON = "Animal_attack_button";

    public static string PLAYER_DRINK = "Player_drink";

    public static string ROCKET_BLAST = "Rocket_blast";

    public static string ROCKET_SHOT_LOOP = "Rocket_shot_loop";

    public static string BGM_DRIVE_HUNT = "bgm_drivehunt";

    public static string BGM_ANIMAL_RUN1 = "bgm_animal_run1";

    public static string BGM_ANIMAL_RUN2 = "bgm_animal_run2";

    public static string BGM_GET_HIGH = "bgm_gethigh";

    public static string UI_WEAPON_EQUIP = "UI_weapon_equip";

    public static string UI_WEAPON_SELECT = "UI_weapon_select";

    public static string TIPS_SHOW = "UI_weapon_upgrade";

    public static string UI_WEAPON_PURCHASE = "UI_weapon_purchase";

    public static string BULLET_TIME = "bullet_time";

    public static string BULLET_FLY = "bullet_fly";

    public static string BULLET_HIT = "Bullet_hit";

    public static string LEVEL_UP = "UI_levelup";

    public static string UI_PACK_OPEN = "UI_pack_dpen";

    private Dictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Ordered by recency: index 0 holds the asset added or re-added longest ago, and it is the
    /// first to be unloaded.
    /// </summary>
    private List<AssetBase> loadedAssets = new List<AssetBase>();

    /// <summary>
    /// Filled once by InitSources; index i lines up with resumeFlags[i].
    /// </summary>
    private List<AudioSource> audioSources = new List<AudioSource>();

    private List<AudioEvent> activeEvents = new List<AudioEvent>();

    /// <summary>
    /// GetAudioEvent takes from the front and RecyleAudioEvent appends at the back. Pooled objects
    /// keep their old field values, so each caller sets every field its event type reads.
    /// </summary>
    private List<AudioEvent> eventPool = new List<AudioEvent>();

    /// <summary>
    /// One flag per source, at the same index as audioSources. Pause sets it for looping sources
    /// and Resume consumes it.
    /// </summary>
    private List<bool> resumeFlags = new List<bool>();

    private float last_update_audio_time;

    /// <summary>
    /// Pooled record for one timed effect. timer is the running timer and duration the target
    /// span; fadeIn and fadeOut hold fade-in and fade-out, or start and end pitch for PitchOut.
    /// </summary>
    public class AudioEvent
    {
        public string clipName;

        public AudioSource source;

        public float delay;

        public float float_1 = 1f;

        public float fadeIn;

        public float fadeOut;

        public float duration;

        public float timer;

        public AudioEventType eventType;

        /// <summary>
        /// loop is the loop flag passed back when a delayed or repeating cue finally plays;
        /// isMusic picks PlayMusic (true) or PlaySound (false).
        /// </summary>
        public bool loop;

        public bool isMusic;
    }

    /// <summary>
    /// Selects the branch of Update that advances an event. FadeOut and DelayIn count timer down,
    /// FadeIn and PitchOut count it up, and Clock counts down and then re-arms.
    /// </summary>
    public enum AudioEventType
    {
        FadeOut,
        FadeIn,
        DelayIn,
        DelayOut,
        Clock,
        PitchOut
    }

    /// <summary>
    /// An asset already in the list is moved to the end, which marks it most recent. For a new
    /// asset, if more than ten are already held, the one at index 0 is unloaded with UnLoad(true)
    /// and dropped before the new one is appended. Example: with eleven held, adding a twelfth
    /// unloads the oldest and leaves eleven.
    /// </summary>
    public void AddClipsLoad(AssetBase asset)
    {
        int index = this.loadedAssets.IndexOf(asset);
        if (index != -1)
        {
            this.loadedAssets.RemoveAt(index);
        }
        else
        {
            if (this.loadedAssets.Count > MaxLoadedAssets)
            {
                this.loadedAssets[0].UnLoad(true);
                this.loadedAssets.RemoveAt(0);
            }
        }
        this.loadedAssets.Add(asset);
    }

    /// <summary>
    /// Sources and the clip map are built only when the singleton base reports an instance. The
    /// camera transform is cached either way, so a main camera must exist at Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (SingletonDontDestoryUnity<AudioManager>.HasInstance)
        {
            this.InitSources();
            this.InitClips();
        }
        this.cameraTransform = Camera.main.transform;
    }

    /// <summary>
    /// Returns every pending delayed start (DelayIn) to the pool; fades, pitch slides and clocks
    /// keep running. The index advances only when nothing was removed, so consecutive matches are
    /// all caught.
    /// </summary>
    public void CanCelDelay()
    {
        int i = 0;
        while (i < this.activeEvents.Count)
        {
            AudioEvent audioEvent = this.activeEvents[i];
            if (audioEvent.eventType == AudioEventType.DelayIn)
            {
                this.activeEvents.RemoveAt(i);
                this.RecyleAudioEvent(audioEvent);
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Removes at most one FadeOut event aimed at source. GetAudioSource calls this so that a fade
    /// left from the source's previous clip cannot lower or stop the clip about to play on it.
    /// </summary>
    public void DeleteFadeOut(AudioSource source)
    {
        for (int i = 0; i < this.activeEvents.Count; i++)
        {
            if (this.activeEvents[i].eventType == AudioEventType.FadeOut && source == this.activeEvents[i].source)
            {
                this.RecyleAudioEvent(this.activeEvents[i]);
                this.activeEvents.RemoveAt(i);
                break;
            }
        }
    }

    public AudioEvent GetAudioEvent()
    {
        AudioEvent result = null;
        if (this.eventPool.Count > 0)
        {
            result = this.eventPool[0];
            this.eventPool.RemoveAt(0);
            return result;
        }
        return new AudioEvent();
    }

    /// <summary>
    /// Picks the first source that is not playing. If all ten are busy, the last one is stopped and
    /// reused, which cuts off whatever it held. Any pending fade-out for the chosen source is
    /// dropped in both cases.
    /// </summary>
    public AudioSource GetAudioSource()
    {
        AudioSource result = null;
        int count = this.audioSources.Count;
        for (int i = 0; i < count; i++)
        {
            if (!this.audioSources[i].isPlaying)
            {
                result = this.audioSources[i];
                break;
            }
        }
        if (result == null)
        {
            Debug.LogWarning("Audios Has Max");
            result = this.audioSources[SourceCount - 1];
            result.Stop();
        }
        this.DeleteFadeOut(result);
        return result;
    }

    /// <summary>
    /// Gets the clips.
    /// </summary>
    /// <returns>The clips.</returns>
    /// <param name="clipName">Name.</param>
    public AudioClip GetClips(string clipName)
    {
        AudioClip result = null;
        if (string.IsNullOrEmpty(clipName))
        {
            return null;
        }

        // Clips from audioClips are looked up first; others come from AssetManager, and the clip
        // loaded there is not added to clipMap, so later calls repeat the asset lookup.
        if (this.clipMap.TryGetValue(clipName, out result))
        {
            return result;
        }
        AssetBase asset = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(clipName);
        if (asset == null)
        {
            Debug.LogWarning("Audios Has NO" + clipName);
            return null;
        }
        // An asset is loaded and entered in the recency list only on first use. An asset that is
        // already loaded is not passed to AddClipsLoad again, so repeated playback does not
        // refresh its position.
        if (!asset.IsLoaded)
        {
            asset.Load();
            this.AddClipsLoad(asset);
        }
        return asset.LoadAsset(clipName) as AudioClip;
    }

    /// <summary>
    /// On a duplicate clip name, the first entry in audioClips wins.
    /// </summary>
    private void InitClips()
    {
        for (int i = 0; i < this.audioClips.Length; i++)
        {
            string name = this.audioClips[i].name;
            if (!this.clipMap.ContainsKey(name))
            {
                this.clipMap.Add(name, this.audioClips[i]);
            }
        }
    }

    /// <summary>
    /// Each source gets its own new root GameObject named Audios_ plus its index, and DontSave
    /// keeps it out of saved scenes. A false resume flag is added with each source so the two lists
    /// stay index-aligned.
    /// </summary>
    private void InitSources()
    {
        for (int i = 0; i < SourceCount; i++)
        {
            GameObject gameObject = new GameObject();
            gameObject.name = "Audios_" + i;
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            gameObject.hideFlags = HideFlags.DontSave;
            audioSource.playOnAwake = false;
            audioSource.spread = 360f;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            this.audioSources.Add(audioSource);
            this.resumeFlags.Add(false);
        }
    }

    /// <summary>
    /// The source GameObjects are separate roots, not children of this object, so they are
    /// destroyed here explicitly before the base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            UnityEngine.Object.DestroyImmediate(this.audioSources[i].gameObject);
        }
        base.OnDestroy();
    }

    // 暂停
    public void Pause()
    {
        // Only sources that were playing and looping are marked for Resume; one-shot clips stay
        // paused. Resume clears the flags it acts on.
        this.isPaused = true;
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            if (this.audioSources[i].isPlaying && this.audioSources[i].loop)
            {
                this.resumeFlags[i] = true;
            }
            this.audioSources[i].Pause();
        }
    }

    public void PauseMusic()
    {
    }

    public void PauseSound()
    {
    }

    /// <summary>
    /// The shorter overloads pass false or zero for the missing arguments, so there is no loop,
    /// fade or delay unless one is given.
    /// </summary>
    public void PlayMusic(string clipName)
    {
        this.PlayMusic(clipName, false, 0f, 0f, 0f);
    }

    public void PlayMusic(string clipName, bool loop)
    {
        this.PlayMusic(clipName, loop, 0f, 0f, 0f);
    }

    public void PlayMusic(string clipName, bool loop, float fadeIn)
    {
        this.PlayMusic(clipName, loop, fadeIn, 0f, 0f);
    }

    public void PlayMusic(string clipName, bool loop, float fadeIn, float fadeOut)
    {
        this.PlayMusic(clipName, loop, fadeIn, fadeOut, 0f);
    }

    public void PlayMusic(string clipName, bool loop, float fadeIn, float fadeOut, float delay)
    {
        if (!PlayerDataManager.ReadMusic())
        {
            return;
        }
        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }

        AudioClip clip = this.GetClips(clipName);
        if (clip == null)
        {
            return;
        }
        // The source is reset to full volume and pitch 1, clearing any pitch left by
        // PlaySoundOneShot or PlaySoundAdjustPitch on a reused source.
        AudioSource audioSource = this.GetAudioSource();
        audioSource.clip = clip;
        audioSource.volume = 1f;
        audioSource.pitch = 1f;
        audioSource.loop = loop;
        // With a delay, the source set up above is not started. The DelayIn event keeps the
        // arguments, and Update later calls PlayMusic again with delay 0, which fetches a source
        // afresh.
        if (delay > 0f)
        {
            AudioEvent audioEvent = this.GetAudioEvent();
            audioEvent.delay = delay;
            // DelayIn counts timer down and plays the music once it is <= 0.
            audioEvent.timer = delay;
            audioEvent.clipName = clipName;
            audioEvent.fadeIn = fadeIn;
            audioEvent.fadeOut = fadeOut;
            audioEvent.isMusic = true;
            audioEvent.loop = loop;
            audioEvent.eventType = AudioEventType.DelayIn;
            this.activeEvents.Add(audioEvent);
        }
        else
        {
            // Fade-in starts the source silent and counts timer up from 0, and Update sets the
            // volume to timer/duration. Example: fadeIn 2 gives volume 0.5 after 1 s, and the
            // event ends at 2 s.
            if (fadeIn > 0f)
            {
                audioSource.volume = 0f;
                AudioEvent fadeInEvent = this.GetAudioEvent();
                fadeInEvent.delay = 0f;
                fadeInEvent.duration = fadeIn;
                fadeInEvent.timer = 0f;
                fadeInEvent.eventType = AudioEventType.FadeIn;
                fadeInEvent.source = audioSource;
                fadeInEvent.isMusic = true;
                fadeInEvent.loop = loop;
                this.activeEvents.Add(fadeInEvent);
            }
            if (fadeOut > 0f)
            {
                float length = clip.length;
                // Fades over the last N seconds: timer counts down the clip's length and the
                // FadeOut event lowers the volume once less than fadeOut is left. Example: a 10 s
                // clip with fadeOut 3 plays at full volume for 7 s, then fades to 0 over 3 s.
                fadeOut = Mathf.Clamp(fadeOut, 0f, length);
                AudioEvent fadeOutEvent = this.GetAudioEvent();
                fadeOutEvent.delay = 0f;
                fadeOutEvent.duration = fadeOut;
                // Because timer starts at one clip length, the FadeOut event stops the source once
                // that length has elapsed, even when loop is true.
                fadeOutEvent.timer = length;
                fadeOutEvent.eventType = AudioEventType.FadeOut;
                fadeOutEvent.source = audioSource;
                fadeOutEvent.isMusic = true;
                fadeOutEvent.loop = loop;
                this.activeEvents.Add(fadeOutEvent);
            }
            audioSource.Play();
        }
    }

    /// <summary>
    /// Schedules a repeating music cue that has no source of its own. It first fires after
    /// firstDelay, then every interval plus or minus up to 2.5 s, each time calling PlayMusic
    /// without loop. It stays active until StopAll, because CanCelDelay leaves it in place. The
    /// music setting is checked here and again at each firing.
    /// </summary>
    public void PlayMusicClock(string clipName, float fadeIn, float fadeOut, float firstDelay, float interval)
    {
        if (!PlayerDataManager.ReadMusic())
        {
            return;
        }

        AudioEvent audioEvent = this.GetAudioEvent();
        audioEvent.duration = interval;
        audioEvent.timer = firstDelay;
        audioEvent.fadeIn = fadeIn;
        audioEvent.fadeOut = fadeOut;
        audioEvent.eventType = AudioEventType.Clock;
        audioEvent.clipName = clipName;
        audioEvent.isMusic = true;
        audioEvent.loop = false;
        this.activeEvents.Add(audioEvent);
    }

    public void PlaySound(string clipName)
    {
        this.PlaySound(clipName, false, 0f, 0f, 0f);
    }

    public void PlaySound(string clipName, float delay)
    {
        this.PlaySound(clipName, false, 0f, 0f, delay);
    }

    public void PlaySound(string clipName, float fadeIn, float fadeOut)
    {
        this.PlaySound(clipName, false, fadeIn, fadeOut, 0f);
    }

    /// <summary>
    /// Follows the same flow as the long PlayMusic overload, but is gated by the sound setting.
    /// Events are marked isMusic false, so delayed starts come back through PlaySound. An empty
    /// name stops at GetClips returning null.
    /// </summary>
    public void PlaySound(string clipName, bool loop, float fadeIn, float fadeOut, float delay)
    {
        if (!PlayerDataManager.ReadSound())
        {
            return;
        }

        AudioClip clip = this.GetClips(clipName);
        if (clip == null)
        {
            return;
        }
        AudioSource audioSource = this.GetAudioSource();
        audioSource.clip = clip;
        audioSource.volume = 1f;
        audioSource.pitch = 1f;
        audioSource.loop = loop;
        if (delay > 0f)
        {
            AudioEvent audioEvent = this.GetAudioEvent();
            audioEvent.delay = delay;
            audioEvent.timer = delay;
            audioEvent.clipName = clipName;
            audioEvent.fadeIn = fadeIn;
            audioEvent.fadeOut = fadeOut;
            audioEvent.isMusic = false;
            audioEvent.loop = loop;
            audioEvent.eventType = AudioEventType.DelayIn;
            this.activeEvents.Add(audioEvent);
        }
        else
        {
            if (fadeIn > 0f)
            {
                audioSource.volume = 0f;
                AudioEvent fadeInEvent = this.GetAudioEvent();
                fadeInEvent.delay = 0f;
                fadeInEvent.duration = fadeIn;
                fadeInEvent.timer = 0f;
                fadeInEvent.eventType = AudioEventType.FadeIn;
                fadeInEvent.source = audioSource;
                fadeInEvent.isMusic = false;
                fadeInEvent.loop = loop;
                this.activeEvents.Add(fadeInEvent);
            }
            if (fadeOut > 0f)
            {
                float length = clip.length;
                fadeOut = Mathf.Clamp(fadeOut, 0f, length);
                AudioEvent fadeOutEvent = this.GetAudioEvent();
                fadeOutEvent.delay = 0f;
                fadeOutEvent.duration = fadeOut;
                fadeOutEvent.timer = length;
                fadeOutEvent.eventType = AudioEventType.FadeOut;
                fadeOutEvent.source = audioSource;
                fadeOutEvent.isMusic = false;
                fadeOutEvent.loop = loop;
                this.activeEvents.Add(fadeOutEvent);
            }
            audioSource.Play();
        }
    }

    /// <summary>
    /// Slides pitch from startPitch to endPitch over duration. The chosen source keeps its final
    /// pitch until PlayMusic or PlaySound reuses it at pitch 1.
    /// </summary>
    public void PlaySoundAdjustPitch(string clipName, float startPitch, float endPitch, float duration)
    {
        if (!PlayerDataManager.ReadSound())
        {
            return;
        }

        AudioClip clip = this.GetClips(clipName);
        if (clip == null)
        {
            return;
        }
        AudioSource audioSource = this.GetAudioSource();
        audioSource.clip = clip;
        audioSource.volume = 1f;
        // Example: startPitch 1, endPitch 0.5 and duration 2 give pitch 0.75 after 1 s. With
        // duration 0 or less, no event is created and the clip plays on the source as configured.
        if (duration > 0f)
        {
            AudioEvent audioEvent = this.GetAudioEvent();
            audioEvent.duration = duration;
            audioEvent.timer = 0f;
            audioEvent.clipName = clipName;
            audioEvent.fadeIn = startPitch;
            audioEvent.fadeOut = endPitch;
            audioEvent.isMusic = false;
            audioEvent.source = audioSource;
            audioEvent.eventType = AudioEventType.PitchOut;
            this.activeEvents.Add(audioEvent);
        }
        audioSource.Play();
    }

    /// <summary>
    /// The pitch set here stays on the source until a later PlayMusic or PlaySound reuses it at
    /// pitch 1. volumeScale scales this shot only and leaves the source's volume unchanged.
    /// </summary>
    public void PlaySoundOneShot(string clipName, float pitch, float volumeScale)
    {
        if (!PlayerDataManager.ReadSound())
        {
            return;
        }

        AudioClip clip = this.GetClips(clipName);
        if (clip == null)
        {
            return;
        }
        AudioSource audioSource = this.GetAudioSource();
        audioSource.clip = clip;
        audioSource.loop = false;
        audioSource.pitch = pitch;
        audioSource.PlayOneShot(clip, volumeScale);
    }

    public void PreLoadAudio(List<string> clipNames)
    {
    }

    /// <summary>
    /// Only appends to the pool. Callers must already have removed the event from activeEvents, or
    /// one object would be both active and handed out again.
    /// </summary>
    public void RecyleAudioEvent(AudioEvent audioEvent)
    {
        this.eventPool.Add(audioEvent);
    }

    // 继续
    public void Resume()
    {
        this.isPaused = false;
        for (int i = 0; i < this.resumeFlags.Count; i++)
        {
            if (this.resumeFlags[i])
            {
                this.audioSources[i].Play();
                this.resumeFlags[i] = false;
            }
        }
    }

    public void Stop(string clipName)
    {
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            // Only the first matching source is stopped.
            if (this.audioSources[i].isPlaying && this.audioSources[i].clip.name == clipName)
            {
                this.audioSources[i].Stop();
                break;
            }
        }
    }

    /// <summary>
    /// Fades out the first playing source with this clip. Timer and duration both start at
    /// fadeTime, so the volume falls linearly from 1 to 0 and Update then stops the source.
    /// Example: fadeTime 4 gives volume 0.25 after 3 s. If no source matches, nothing happens.
    /// </summary>
    public void Stop(string clipName, float fadeTime)
    {
        if (fadeTime <= 0f)
        {
            this.Stop(clipName);
            return;
        }
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            if (this.audioSources[i].isPlaying && this.audioSources[i].clip.name == clipName)
            {
                AudioEvent audioEvent = this.GetAudioEvent();
                audioEvent.clipName = clipName;
                audioEvent.delay = 0f;
                audioEvent.duration = fadeTime;
                audioEvent.timer = fadeTime;
                audioEvent.eventType = AudioEventType.FadeOut;
                audioEvent.source = this.audioSources[i];
                this.activeEvents.Add(audioEvent);
                break;
            }
        }
    }

    /// <summary>
    /// Stops every source at once and returns every event to the pool, clocks and pending delays
    /// included.
    /// </summary>
    public void StopAll()
    {
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            this.audioSources[i].Stop();
        }
        for (int j = 0; j < this.activeEvents.Count; j++)
        {
            this.RecyleAudioEvent(this.activeEvents[j]);
        }
        this.activeEvents.Clear();
    }

    /// <summary>
    /// Drops every pending event first, so delayed starts and clocks never fire and earlier fades
    /// are replaced. Each playing source then gets a fresh FadeOut of fadeTime.
    /// </summary>
    public void StopAll(float fadeTime)
    {
        for (int i = 0; i < this.activeEvents.Count; i++)
        {
            this.RecyleAudioEvent(this.activeEvents[i]);
        }
        this.activeEvents.Clear();
        for (int j = 0; j < this.audioSources.Count; j++)
        {
            if (this.audioSources[j] != null)
            {
                if (this.audioSources[j].isPlaying)
                {
                    AudioEvent audioEvent = this.GetAudioEvent();
                    audioEvent.delay = 0f;
                    audioEvent.duration = fadeTime;
                    audioEvent.timer = fadeTime;
                    audioEvent.eventType = AudioEventType.FadeOut;
                    audioEvent.source = this.audioSources[j];
                    this.activeEvents.Add(audioEvent);
                }
            }
        }
    }

    /// <summary>
    /// Keeps every pooled source at the camera's position and orientation, skipping entries whose
    /// source, object or camera is missing.
    /// </summary>
    private void UpdateAudioPos()
    {
        this.last_update_audio_time = Time.time;
        for (int i = 0; i < this.audioSources.Count; i++)
        {
            if (this.audioSources[i] != null)
            {
                GameObject gameObject = this.audioSources[i].gameObject;
                if(gameObject != null && this.cameraTransform != null)
                {
                    gameObject.transform.position = this.cameraTransform.position;
                    gameObject.transform.eulerAngles = this.cameraTransform.eulerAngles;
                }
            }
        }
    }

    /// <summary>
    /// Source positions update even while paused; only the event processing below is suspended.
    /// </summary>
    public void Update()
    {
        this.UpdateAudioPos();
        if (this.activeEvents.Count <= 0 || this.isPaused)
        {
            return;
        }
        for (int i = 0; i < this.activeEvents.Count; i++)
        {
            switch (this.activeEvents[i].eventType)
            {
                case AudioEventType.FadeOut:
                    // Volume is remaining time over the fade span, once within it. Example: a 7 s
                    // fade with 3.5 s left gives 0.5.
                    if (this.activeEvents[i].timer <= this.activeEvents[i].duration)
                    {
                        this.activeEvents[i].source.volume = Mathf.Clamp01(this.activeEvents[i].timer / this.activeEvents[i].duration);
                    }
                    // The volume stays as it is until timer falls within duration, then follows it
                    // down. At timer <= 0 the source is stopped and the event recycled.
                    this.activeEvents[i].timer -= Time.deltaTime;
                    if (this.activeEvents[i].timer <= 0f)
                    {
                        this.activeEvents[i].source.Stop();
                        AudioEvent fadeOutEvent = this.activeEvents[i];
                        this.activeEvents.RemoveAt(i);
                        this.RecyleAudioEvent(fadeOutEvent);
                    }
                    break;
                // Example: duration 2 and timer 0.5 give volume 0.25 this frame. Timer then grows,
                // and the event ends once it reaches duration.
                case AudioEventType.FadeIn:
                    this.activeEvents[i].source.volume = Mathf.Clamp01(this.activeEvents[i].timer / this.activeEvents[i].duration);
                    this.activeEvents[i].timer += Time.deltaTime;
                    if (this.activeEvents[i].timer >= this.activeEvents[i].duration)
                    {
                        AudioEvent fadeInEvent = this.activeEvents[i];
                        this.activeEvents.RemoveAt(i);
                        this.RecyleAudioEvent(fadeInEvent);
                    }
                    break;
                case AudioEventType.DelayIn:
                    this.activeEvents[i].timer -= Time.deltaTime;
                    if (this.activeEvents[i].timer <= 0f)
                    {
                        // The event goes back to the pool before the replay, but its fields are
                        // passed as arguments first. So it does not matter if PlayMusic or
                        // PlaySound draws this same object back out of the pool.
                        AudioEvent delayEvent = this.activeEvents[i];
                        this.activeEvents.RemoveAt(i);
                        this.RecyleAudioEvent(delayEvent);
                        if (delayEvent.isMusic)
                        {
                            this.PlayMusic(delayEvent.clipName, delayEvent.loop, delayEvent.fadeIn, delayEvent.fadeOut, 0f);
                        }
                        else
                        {
                            this.PlaySound(delayEvent.clipName, delayEvent.loop, delayEvent.fadeIn, delayEvent.fadeOut, 0f);
                        }
                    }
                    break;
                case AudioEventType.Clock:
                    this.activeEvents[i].timer -= Time.deltaTime;
                    if (this.activeEvents[i].timer <= 0f)
                    {
                        AudioEvent clockEvent = this.activeEvents[i];
                        // The event is re-armed instead of removed. Example: interval 10 sets the
                        // next firing between 7.5 and 12.5 s later.
                        this.activeEvents[i].timer = this.activeEvents[i].duration + UnityEngine.Random.Range(-2.5f, 2.5f);
                        if (this.activeEvents[i].isMusic)
                        {
                            this.PlayMusic(clockEvent.clipName, clockEvent.loop, clockEvent.fadeIn, clockEvent.fadeOut, 0f);
                        }
                        else
                        {
                            this.PlaySound(clockEvent.clipName, clockEvent.loop, clockEvent.fadeIn, clockEvent.fadeOut, 0f);
                        }
                    }
                    break;
                case AudioEventType.PitchOut:
                    {
                        AudioEvent pitchEvent = this.activeEvents[i];
                        pitchEvent.timer += Time.deltaTime;
                        // Progress is elapsed time over duration, capped at 1 on the final frame.
                        // The event is removed on that frame, but the end pitch is still applied
                        // below.
                        float progress = pitchEvent.timer / pitchEvent.duration;
                        if (progress >= 1f)
                        {
                            progress = 1f;
                            this.activeEvents.RemoveAt(i);
                            this.RecyleAudioEvent(pitchEvent);
                        }
                        pitchEvent.source.pitch = Mathf.Lerp(pitchEvent.fadeIn, pitchEvent.fadeOut, progress);
                        break;
                    }
            }
        }
    }
}
