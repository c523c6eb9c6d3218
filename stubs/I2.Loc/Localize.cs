// Stand-in for the I2 Localization runtime's I2.Loc.Localize (the plugin is not available here): a component that
// writes its term's translation into the Text on its GameObject on Start, on OnEnable and whenever the language
// changes. Before writing, it calls OnModifyLocalization() on the other components of its GameObject (I2's
// "Callback" event, e.g. the game's CallbackNotification), which may change the static MainTranslation.
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        /// <summary>The term whose translation this component shows.</summary>
        public string Term;

        /// <summary>The translation being applied; callbacks may read and change it during OnLocalize.</summary>
        public static string MainTranslation { get; set; }

        private void OnEnable()
        {
            LocalizationManager.AddLive(this);
            OnLocalize();
        }

        private void Start()
        {
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.RemoveLive(this);
        }

        private void OnDestroy()
        {
            LocalizationManager.RemoveLive(this);
        }

        /// <summary>
        /// Looks the term up, lets the callbacks on this GameObject modify the result, then writes it
        /// into the Text here. A missing translation leaves the Text as it is.
        /// </summary>
        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(Term))
                return;

            MainTranslation = LocalizationManager.GetTranslation(Term);

            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (behaviour == this || behaviour == null)
                    continue;

                MethodInfo callback = behaviour.GetType().GetMethod("OnModifyLocalization",
                    BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
                if (callback == null)
                    continue;

                try
                {
                    callback.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }

            Text label = GetComponent<Text>();
            if (label != null && MainTranslation != null)
                label.text = MainTranslation;
        }
    }
}
