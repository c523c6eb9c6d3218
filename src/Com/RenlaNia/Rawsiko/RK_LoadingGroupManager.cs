using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Holds the loading group reference; it has no behaviour of its own.
    /// </summary>
    public class RK_LoadingGroupManager : MonoBehaviour
    {
        #region Public Fields
        public GameObject _RK_LoadingGroup;
        #endregion
        #region Private Methods

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        #endregion

        #region Public Methods
        #endregion
    }
}
