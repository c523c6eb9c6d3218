/*
 * Holds one shared instance that plays game sounds by enum index from the AudioSource components
 * on its object. It scales their volume by the player's music or sound setting. While the battle
 * music plays, Update raises its level in steps toward a cap, and ResetMusicVolume drops it back
 * to the floor so the ramp starts again.
 */
using Com.RenlaNia.Rawsiko;
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_SoundManager : MonoBehaviour
    {
        /// Statics

        private static RK_SoundManager _instance;
        public static RK_SoundManager Instance { get { return _instance; } }

        private float m_MinMusicVolume = 0.1f;
        private float m_MaxMusicVolume = 0.5f;
        /// <summary>
        /// Current relative level of the battle music before the music setting is applied;
        /// ResetMusicVolume sets it to the 0.1 floor.
        /// </summary>
        public float m_CurrMusicVolume = 0.01f;

        /// Members

        private AudioSource[] _Sounds;
        private float m_LastMusicTime;
        private RK_SOUNDS m_LastPlayedSound;

        /// Methods

        private void Awake()
        {
            Debug.Log("RK_SoundManager Awake is called");

            // A later duplicate destroys its own object and returns before Initialize, so the
            // first instance stays the shared one.
            if ((_instance != null) && (_instance != this))
            {
                Destroy(gameObject);
                return;
            }
            else
            {
                _instance = this;
            }

            Initialize();
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        private void Initialize()
        {
            // Each RK_SOUNDS value is used as an index into this array, so the component order on
            // the object must match the enum and every value needs a source.
            _Sounds = GetComponents<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {
            if (_Sounds[(int)RK_SOUNDS._18_EpicBattle].isPlaying)
            {
                IncreaseMusicVolume();
            }
        }

        public void IncreaseMusicVolume()
        {
            // Raises the level at most once every 4 seconds, by 0.05, clamped to 0.5. Starting
            // from 0.1, it reaches 0.5 after eight steps, about 32 seconds.
            if ((m_CurrMusicVolume < m_MaxMusicVolume) &&
                ((Time.time - m_LastMusicTime) > 4.0f))
            {
                m_CurrMusicVolume = Mathf.Clamp(m_CurrMusicVolume + 0.05f, 0f, m_MaxMusicVolume);

                SetVolume(RK_SOUNDS._18_EpicBattle, m_CurrMusicVolume);

                m_LastMusicTime = Time.time;
            }
        }

        public bool IsPlaying(RK_SOUNDS SoundIdx)
        {
            return _Sounds[(int)SoundIdx].isPlaying;
        }

        public void ResetMusicVolume()
        {
            m_CurrMusicVolume = m_MinMusicVolume;

            SetVolume(RK_SOUNDS._18_EpicBattle, m_CurrMusicVolume);

            m_LastMusicTime = Time.time;
        }

        public void SetVolume(RK_SOUNDS SoundIdx, float fVolume)
        {
            // Only the battle music uses the music setting; every other sound uses the sound
            // setting. With music at 60 percent, 0.5 becomes 0.3.
            if (RK_SOUNDS._18_EpicBattle == SoundIdx)
            {
                _Sounds[(int)SoundIdx].volume = fVolume * (RK_GameSettings.Instance.MusicVolumePercent / 100.0f);
            }
            else
            {
                _Sounds[(int)SoundIdx].volume = fVolume * (RK_GameSettings.Instance.SoundVolumePercent / 100.0f);
            }
        }

        public void SetNativeVolume(RK_SOUNDS SoundIdx, float fVolume)
        {
            _Sounds[(int)SoundIdx].volume = fVolume;
        }

        /// <summary>
        /// A sound that is already playing restarts from the beginning at full relative volume.
        /// </summary>
        public void Play(RK_SOUNDS SoundIdx)
        {
            if (_Sounds[(int)SoundIdx].isPlaying)
            {
                _Sounds[(int)SoundIdx].Stop();
            }

            SetVolume(SoundIdx, 1.0f);

            _Sounds[(int)SoundIdx].Play();
            m_LastPlayedSound = SoundIdx;
        }

        public void StopPlay(RK_SOUNDS SoundIdx)
        {
            if (_Sounds[(int)SoundIdx].isPlaying)
            {
                _Sounds[(int)SoundIdx].Stop();
            }
        }

        public void Pause(RK_SOUNDS SoundIdx)
        {
            if (_Sounds[(int)SoundIdx].isPlaying)
            {
                _Sounds[(int)SoundIdx].Pause();
            }
        }

        public void Resume(RK_SOUNDS SoundIdx)
        {
            _Sounds[(int)SoundIdx].UnPause();
        }
    }
}
