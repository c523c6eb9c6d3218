/*
 * A component with empty Awake and Start, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_Launcher : MonoBehaviour
    {

        #region Private Methods
        void Awake()
        {

        }


        // Use this for initialization
        void Start()
        {

        }
        #endregion

        #region Public Methods
        #endregion
    }
}
