// Stand-in for Unity's AudioClip and AudioSource (UnityEngine) and the UnityEngine.Audio namespace:
// playback state and time only; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour, ITicked
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        bool playing;
        bool paused;
        float delay;

        public bool isPlaying
        {
            get { return playing && !paused && delay <= 0f; }
        }

        /// <summary>
        /// Starts playback even while the source is disabled; Unity instead warns that a disabled
        /// audio source cannot play, and does nothing.
        /// </summary>
        public void Play()
        {
            playing = true;
            paused = false;
            delay = 0f;
            time = 0f;
        }

        public void PlayDelayed(float delay)
        {
            Play();
            this.delay = delay;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        void ITicked.Tick()
        {
            if (!playing || paused || !enabled)
            {
                return;
            }
            if (delay > 0f)
            {
                delay -= Time.deltaTime;
                return;
            }
            time += Time.deltaTime * pitch;
            if (clip != null && time >= clip.length)
            {
                if (loop)
                {
                    time -= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
}
