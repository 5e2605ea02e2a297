// Stands in for Unity's legacy Animation: named placeholder clips whose states advance with the loop; AnimationCurve.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public sealed class AnimationState
    {
        internal bool playing;
        public string name { get; internal set; }
        public float time, speed = 1f, length = 1f;
        public int layer;
        public WrapMode wrapMode;
        /// <summary>
        /// Read-only here; Unity lets enabled be set.
        /// </summary>
        public bool enabled => playing;
        public float normalizedTime => length > 0 ? time / length : 0f;
    }

    public class Animation : Behaviour
    {
        // Views name the clips: "Walk" (1 s) or "Walk:2.5" (seconds).
        [SerializeField] string[] clips = new string[0];
        [NonSerialized] List<AnimationState> states;

        List<AnimationState> States
        {
            get
            {
                if (states != null) return states;
                states = new List<AnimationState>();
                foreach (string c in clips ?? new string[0])
                {
                    int colon = c.LastIndexOf(':');
                    float len = colon > 0 ? float.Parse(c.Substring(colon + 1), CultureInfo.InvariantCulture) : 1f;
                    states.Add(new AnimationState { name = colon > 0 ? c.Substring(0, colon) : c, length = len });
                }
                return states;
            }
        }

        public AnimationState this[string name] => States.FirstOrDefault(s => s.name == name);
        public bool isPlaying => States.Any(s => s.playing);

        /// <summary>
        /// Plays the first listed clip, where Unity's Play() plays the component's default clip.
        /// </summary>
        public bool Play() => States.Count > 0 && Play(States[0].name);
        public bool Play(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) { Debug.LogWarning($"The animation state {animation} could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState s in States) if (s != st && s.layer == st.layer) { s.playing = false; s.time = 0f; }
            st.playing = true;
            return true;
        }
        /// <summary>
        /// fadeLength is ignored: the state switches at once, while Unity blends the weights over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        internal void Advance(float dt)
        {
            foreach (AnimationState s in States)
            {
                if (!s.playing) continue;
                s.time += dt * s.speed;
                if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && (s.time >= s.length || s.time < 0f))
                {
                    s.playing = false;
                    s.time = 0f;
                }
            }
        }
    }

    // A key; tangents NaN (a view's "time,value") mean the straight line to the neighbouring key.
    [Serializable]
    internal struct Keyframe
    {
        public float time, value, inTangent, outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> keys = new List<Keyframe>();

        public int length => keys.Count;

        /// <summary>
        /// A key at a time that already has one is inserted beside it, where Unity adds nothing and
        /// returns -1.
        /// </summary>
        public int AddKey(float time, float value)
        {
            int i = keys.FindIndex(k => k.time > time);
            if (i < 0) i = keys.Count;
            keys.Insert(i, new Keyframe { time = time, value = value });
            SmoothTangents(i, 0f);
            return i;
        }

        // Both tangents of the key get the mean slope of its two sides (one side at the ends).
        public void SmoothTangents(int index, float weight)
        {
            // weight takes no part here, while Unity uses it to weight the tangents.
            Keyframe k = keys[index];
            float Slope(Keyframe a, Keyframe b) => b.time == a.time ? 0f : (b.value - a.value) / (b.time - a.time);
            float s = index > 0 && index < keys.Count - 1 ? (Slope(keys[index - 1], k) + Slope(k, keys[index + 1])) / 2
                : keys.Count < 2 ? 0f : index == 0 ? Slope(k, keys[1]) : Slope(keys[index - 1], k);
            k.inTangent = k.outTangent = s;
            keys[index] = k;
        }

        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Count - 1].time) return keys[keys.Count - 1].value;
            int i = keys.FindIndex(k => k.time > time) - 1;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, s = (time - a.time) / dt, line = (b.value - a.value) / dt;
            float m0 = (float.IsNaN(a.outTangent) ? line : a.outTangent) * dt, m1 = (float.IsNaN(b.inTangent) ? line : b.inTangent) * dt;
            float s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * m0 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * m1;
        }
    }
}
