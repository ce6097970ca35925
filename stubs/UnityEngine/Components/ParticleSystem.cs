// Stand-in for UnityEngine.ParticleSystem and ParticleSystemStopBehavior (Unity engine): a state
// holder for whether the system plays and how it was last stopped.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        /// <summary>Stops emitting and removes the live particles at once.</summary>
        StopEmittingAndClear,
        /// <summary>Stops emitting and lets the live particles die out.</summary>
        StopEmitting,
    }

    public class ParticleSystem : Component
    {
        public ParticleSystem() { }

        public bool isPlaying { get; private set; }

        /// <summary>Host read-back: how the system was last stopped (null if never).</summary>
        public ParticleSystemStopBehavior? lastStopBehavior { get; private set; }

        /// <summary>Starts this system and, with <paramref name="withChildren"/>, those of its active children.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Affected(withChildren)) ps.isPlaying = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem ps in Affected(withChildren))
            {
                ps.isPlaying = false;
                ps.lastStopBehavior = stopBehavior;
            }
        }

        private ParticleSystem[] Affected(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new[] { this };
            ParticleSystem[] found = GetComponentsInChildren<ParticleSystem>();
            if (System.Array.IndexOf(found, this) < 0)
            {
                ParticleSystem[] all = new ParticleSystem[found.Length + 1];
                all[0] = this;
                found.CopyTo(all, 1);
                found = all;
            }
            return found;
        }
    }
}
