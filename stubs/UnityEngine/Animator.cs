// A stand-in of the Unity engine, not Unity itself: the animator's parameters, and in place of a
// controller asset a plain table of states that the host gives it. Nothing is animated: a state only
// lasts its time, calls its animation events and its behaviours.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Stand-in only: one row of the state table.</summary>
    public class AnimatorState
    {
        public string name;
        /// <summary>The trigger that starts the state, or the bool that starts it while true.</summary>
        public string trigger, whileBool;
        /// <summary>An int parameter that must hold requiredValue, such as CurrentSpec.</summary>
        public string requiredInt;
        public int requiredValue;
        public float length = 1;
        /// <summary>Animation events: time, method, and the int argument if the method takes one.</summary>
        public List<(float time, string method, int? argument)> events = new List<(float, string, int?)>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        /// <summary>The state plays again while this int parameter is above zero.</summary>
        public string repeatWhileInt;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        float time;

        public bool applyRootMotion;

        /// <summary>Stand-in only: the state table, searched in order.</summary>
        public List<AnimatorState> states = new List<AnimatorState>();

        /// <summary>Stand-in only: the state playing, or null.</summary>
        public AnimatorState current { get; private set; }

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetInteger(string name, int value) => ints[name] = value;

        public int GetInteger(string name) => ints.TryGetValue(name, out int value) ? value : 0;

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name) => triggers.Add(name);

        bool Bool(string name) => name != null && bools.TryGetValue(name, out bool value) && value;

        internal void Step(float deltaTime)
        {
            if (current == null)
            {
                AnimatorState next = states.Find(s => (s.trigger != null && triggers.Contains(s.trigger) || Bool(s.whileBool))
                    && (s.requiredInt == null || GetInteger(s.requiredInt) == s.requiredValue));
                if (next == null)
                    return;
                if (next.trigger != null)
                    triggers.Remove(next.trigger);
                Enter(next);
            }
            float before = time;
            time += deltaTime;
            Fire(before, time);
            if (time < current.length)
                return;
            AnimatorState ended = current;
            current = null;
            foreach (StateMachineBehaviour b in ended.behaviours)
                b.OnStateExit(this, new AnimatorStateInfo(), 0);
            if (ended.repeatWhileInt != null && GetInteger(ended.repeatWhileInt) > 0)
                Enter(ended);
        }

        void Enter(AnimatorState state)
        {
            current = state;
            time = 0;
            foreach (StateMachineBehaviour b in state.behaviours)
                b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            Fire(-1, 0);
        }

        void Fire(float after, float upTo)
        {
            foreach ((float at, string method, int? argument) in current.events)
                if (at > after && at <= upTo)
                    gameObject.SendMessage(method, argument);
        }
    }
}
