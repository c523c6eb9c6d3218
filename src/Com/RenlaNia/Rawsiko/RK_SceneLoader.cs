/*
 * Shows a loading panel while a scene loads in the background, filling a bar and percentage text
 * from the load progress. It also fades the first AudioSource on this object from the music volume
 * setting toward silence as loading advances. Start must run before Update, because UpdateSound
 * reads the sources that Start collects; LoadLevel is the entry point.
 */
using System.Collections;
using System.Collections.Generic;
using Com.RenlaNia.Rawsiko;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_SceneLoader : MonoBehaviour
    {
        public GameObject loadingPanel;
        public Slider loadingBar;
        public Text loadingText;

        private AudioSource[] _Sounds;

        // Start is called before the first frame update
        void Start()
        {
            _Sounds = GetComponents<AudioSource>();

            if (_Sounds.Length > 0)
            {
                _Sounds[0].volume = RK_GameSettings.Instance.MusicVolumePercent / 100.0f;
                _Sounds[0].Play();
            }
        }

        // Update is called once per frame
        void Update()
        {
            UpdateSound();
        }

        private float m_LoadingProgress;
        public void UpdateSound()
        {
            if (_Sounds.Length > 0)
            {
                // The volume falls as loading advances: at progress 0.5 with music at 80 percent,
                // this gives 0.5 and the scaling below gives 0.4.
                float fVol = 1.0f - m_LoadingProgress;
                if (fVol > 1.0f)
                    fVol = 1.0f;

                Debug.Log("Volume : " + fVol.ToString());

                fVol *= (RK_GameSettings.Instance.MusicVolumePercent / 100.0f);

                _Sounds[0].volume = fVol;
            }
        }

        public void LoadLevel(string levelName)
        {
            StartCoroutine(LoadSceneAsync(levelName));
        }

        IEnumerator LoadSceneAsync(string levelName)
        {
            loadingPanel.SetActive(true);

            AsyncOperation op = SceneManager.LoadSceneAsync(levelName);

            while (!op.isDone)
            {
                // Unity reports progress only up to 0.9 before the scene activates, so dividing by
                // 0.9 maps it onto 0 to 1. A raw 0.45 becomes 0.5 and shows as 50%.
                m_LoadingProgress = Mathf.Clamp01(op.progress / 0.9f);

                loadingBar.value = m_LoadingProgress;
                loadingText.text = (m_LoadingProgress * 100.0f).ToString() + "%";
                yield return null;
            }
        }
    }
}
