using System;
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_CoreClasses : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

    // T in the angle brackets is a generic type parameter.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {

        // Lazy is thread-safe by default.      
        private static readonly Lazy<T> LazyInstance = new Lazy<T>(CreateSingleton);

        public static T Instance => LazyInstance.Value;

        private static T CreateSingleton()
        {
            // Create a new game object, but any game object we create, should never be destroyed.
            var ownerObject = new GameObject($"{typeof(T).Name} (singleton)");
            var instance = ownerObject.AddComponent<T>();
            DontDestroyOnLoad(ownerObject);
            return instance;
        }

        /// <summary>
        /// Protected so only subclasses can call it.
        /// </summary>
        protected Singleton() { }
    }

    // generic Singleton that, for whichever class inherits from it, will always have one static reference to an instance of that object
    public abstract class RK_Singleton : MonoBehaviour
    {

        private static RK_Singleton _instance;
        // One slot per subclass, so two different singletons can share a scene.
        private static readonly System.Collections.Generic.Dictionary<System.Type, RK_Singleton> _instances = new System.Collections.Generic.Dictionary<System.Type, RK_Singleton>();

        public static RK_Singleton Instance
        {
            get
            {
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instances.TryGetValue(GetType(), out RK_Singleton other) && other != null && other != this)
            {
                Destroy(gameObject);
                return;
            }

            _instance = _instances[GetType()] = this;
        }
    }

    public class RK_Utility : Singleton<RK_Utility>
    {

    }
}
