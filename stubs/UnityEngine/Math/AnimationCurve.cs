// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe (Unity engine): curve of keys evaluated by cubic Hermite interpolation.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] k;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>An empty curve, as the engine's serializer leaves a curve field never set.</summary>
        public AnimationCurve() : this(new Keyframe[0]) { }

        /// <summary>Keys sorted by time.</summary>
        public Keyframe[] keys
        {
            get => (Keyframe[])k.Clone();
            set
            {
                k = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(k, (p, q) => p.time.CompareTo(q.time));
            }
        }

        /// <summary>Straight line from (t0, v0) to (t1, v1): both tangents are the slope.</summary>
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float slope = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0f;
            return new AnimationCurve(new Keyframe(t0, v0, 0f, slope), new Keyframe(t1, v1, slope, 0f));
        }

        /// <summary>Value at time t; before the first key or after the last the end values hold.</summary>
        public float Evaluate(float t)
        {
            if (k.Length == 0) return 0f;
            if (t <= k[0].time) return k[0].value;
            int last = k.Length - 1;
            if (t >= k[last].time) return k[last].value;
            int i = 0;
            while (t > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            // An infinite tangent means a step: hold the left key's value.
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
                 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
        }
    }
}
