// Stand-in for UnityEngine.Animator (Unity engine): a state holder for the animation parameters,
// the states played and the playback speed; the host delivers animation events with SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public Animator() { }

        /// <summary>Playback speed multiplier; 0 freezes the animation.</summary>
        public float speed { get; set; } = 1f;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }


        /// <summary>Arms the trigger (no controller consumes it here).</summary>
        public void SetTrigger(string name) { triggers.Add(name); }

        /// <summary>Host read-back: whether the trigger is armed.</summary>
        public bool IsTriggerSet(string name) { return triggers.Contains(name); }

        /// <summary>Jumps to the state; layer -1 means the first layer holding that state.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
            playedStates.Add(stateName);
        }

        /// <summary>Host read-back: the state last given to Play (null before any).</summary>
        public string currentState { get; private set; }
        /// <summary>Host read-back: every state given to Play, oldest first.</summary>
        public readonly List<string> playedStates = new List<string>();
    }
}
