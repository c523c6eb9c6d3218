/*
 * Holds the data for one matchmaking player row; RK_MatchMaking fills these fields when it builds
 * the row and reads them back to create match players.
 */
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_MatchPlayerItem : MonoBehaviour
    {
        public RK_PLAYER_ID ID;
        public int AvatarID;
        public int PhotonID;
        public string Name;
        public bool IsLocal;
        public bool IsMaster;
        public string IconURL;
        /// <summary>
        /// A freshly added component starts with AvatarID and PhotonID at -1 and ID at Unknown.
        /// </summary>
        public RK_MatchPlayerItem()
        {
            ID          = RK_PLAYER_ID.Unknown; 
            AvatarID    = -1;
            PhotonID    = -1;
            Name        = "";
            IsLocal     = false;
            IsMaster    = false;
            IconURL     = "";
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
