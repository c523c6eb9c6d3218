// Stand-in for PUN 2's MonoBehaviourPunCallbacks (Photon.Pun; the Photon library is not available
// here): a MonoBehaviour with the PhotonView of its GameObject and the client's callbacks as
// virtual methods that do nothing until overridden. PhotonNetwork delivers each callback on the
// main thread, between frames, to every active and enabled MonoBehaviourPunCallbacks.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        /// <summary>The PhotonView on the same GameObject, or null.</summary>
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }

        #region Connection

        /// <summary>Connected to the server and ready for lobby and room calls.</summary>
        public virtual void OnConnectedToMaster()
        {
        }

        /// <summary>The connection failed or ended.</summary>
        public virtual void OnDisconnected(DisconnectCause cause)
        {
        }

        #endregion

        #region Lobby

        public virtual void OnJoinedLobby()
        {
        }

        /// <summary>The rooms of the lobby that changed since the last update.</summary>
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList)
        {
        }

        #endregion

        #region Matchmaking

        public virtual void OnCreateRoomFailed(short returnCode, string message)
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnJoinRoomFailed(short returnCode, string message)
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        #endregion

        #region In room

        public virtual void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public virtual void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public virtual void OnMasterClientSwitched(Player newMasterClient)
        {
        }

        public virtual void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }

        #endregion
    }
}
