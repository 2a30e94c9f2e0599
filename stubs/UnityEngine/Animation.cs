// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip (UnityEngine): named clips
// with a length and wrap mode, played, queued and stopped (no blending, nothing drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode = WrapMode.Default;
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public bool enabled;

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }

        internal bool Loops
        {
            get { return clip != null && (clip.wrapMode == WrapMode.Loop || clip.wrapMode == WrapMode.PingPong || clip.wrapMode == WrapMode.ClampForever); }
        }
    }

    public class Animation : Behaviour, IEnumerable, ITicked
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public List<AnimationState> states = new List<AnimationState>();
        public List<string> queue = new List<string>();

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = states.FirstOrDefault(s => s.name == newName);
            if (state == null)
            {
                state = new AnimationState { name = newName };
                states.Add(state);
            }
            state.clip = clip;
            if (this.clip == null)
            {
                this.clip = clip;
            }
        }

        public AnimationState this[string name]
        {
            get { return states.FirstOrDefault(s => s.name == name); }
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToList().GetEnumerator();
        }

        public bool isPlaying
        {
            get { return states.Any(s => s.enabled); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        public bool Play()
        {
            return clip != null && Play(states.First(s => s.clip == clip).name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in states)
            {
                other.enabled = false;
            }
            queue.Clear();
            state.enabled = true;
            state.time = 0f;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // fadeLength is ignored and the state starts at once at full weight; Unity fades it in
            // over that many seconds while the other states fade out.
            Play(animation);
        }

        public AnimationState PlayQueued(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return null;
            }
            if (!isPlaying)
            {
                Play(animation);
            }
            else
            {
                queue.Add(animation);
            }
            // Returns the named state itself, where Unity's PlayQueued returns a new queued copy
            // of that state.
            return state;
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            // Queues the clip with no fade, where Unity fades the queued clip in as the playing
            // one ends.
            return PlayQueued(animation);
        }

        public void Stop()
        {
            foreach (AnimationState state in states)
            {
                state.enabled = false;
                state.time = 0f;
            }
            queue.Clear();
        }

        void OnEnable()
        {
            if (playAutomatically && clip != null && !isPlaying)
            {
                Play();
            }
        }

        /// <summary>Advances each playing state; one that does not loop stops at its end and the queued one starts.</summary>
        void ITicked.Tick()
        {
            if (!enabled)
            {
                return;
            }
            foreach (AnimationState state in states)
            {
                if (!state.enabled)
                {
                    continue;
                }
                state.time += Time.deltaTime * state.speed;
                if (!state.Loops && state.length >= 0f && state.time >= state.length)
                {
                    state.enabled = false;
                    state.time = 0f;
                }
            }
            if (!isPlaying && queue.Count > 0)
            {
                string next = queue[0];
                queue.RemoveAt(0);
                List<string> rest = queue.ToList();
                Play(next);
                queue.AddRange(rest);
            }
        }
    }
}
