// Stands in for the Unity engine: Animation, AnimationState, AnimationClip and Animator. Nothing is animated:
// states keep the values set on them, clips have no length, so nothing is ever left playing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AnimationClip : Object
    {
        public float length => 0f;
    }

    public partial class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public float length => clip != null ? clip.length : 0f;
    }

    public partial class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip;
        public bool isPlaying => false;

        // The art is missing: a state asked for by name is made on first use, with a clip of no length.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = m_States.Find(s => s.name == name);
                if (state == null)
                {
                    state = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                    m_States.Add(state);
                }
                return state;
            }
        }

        public bool Play() => clip != null;
        public bool Play(string animation) { this[animation].time = 0f; return true; }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { foreach (AnimationState s in m_States) s.time = 0f; }

        public IEnumerator GetEnumerator() => m_States.GetEnumerator();
    }

    public partial class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void SetFloat(string name, float value) { }
    }
}
