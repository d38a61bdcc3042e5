/*
 * Keeps one lazily built SoundManager object whose children are AudioSources; addSound puts each
 * new source under it and returns a SoundClip that wraps that source for playing.
 */
using UnityEngine;

namespace SelbeRio.Sound
{
    /// <summary>
    /// Holds the game's sounds, each on its own AudioSource. reset drops the current manager.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager _instance;

        public static void reset()
        {
            if (_instance != null)
            {
                // Destroy takes effect at the end of the frame, but _instance is cleared at once,
                // so the next getInstance builds a new manager even while the old one still
                // exists.
                Destroy(_instance.gameObject);
            }
            _instance = null;
        }

        public static SoundManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return _instance;
        }

        /// <summary>
        /// The group names the source, e.g. "SFX".
        /// </summary>
        public SoundClip addSound(AudioClip clip, string group)
        {
            AudioSource source = new GameObject(group).AddComponent<AudioSource>();
            // As children, the sources are destroyed along with the manager when reset runs.
            source.transform.SetParent(this.transform);
            source.clip = clip;
            return new SoundClip(source);
        }
    }

    public class SoundClip
    {
        private readonly AudioSource _source;

        public SoundClip(AudioSource source)
        {
            this._source = source;
        }

        public void Play()
        {
            this._source.Play();
        }
    }
}
