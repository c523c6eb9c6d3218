// Stand-in for PUN 2's PhotonView, IPunObservable and PhotonMessageInfo (Photon.Pun; the Photon
// library is not available here). A PhotonView marks a networked GameObject: its ViewID, its owner
// and whether this client owns it (IsMine). PhotonNetwork.Instantiate sets them before the copy
// wakes, so the copy's own Awake already sees IsMine.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class PhotonView : MonoBehaviour
    {
        private int m_ViewID;
        private Player m_Owner;
        private bool m_IsMine;

        /// <summary>The view's network-wide number; 0 for a view that was not network-instantiated.</summary>
        public int ViewID
        {
            get { return m_ViewID; }
        }

        /// <summary>The player who instantiated the view, or null.</summary>
        public Player Owner
        {
            get { return m_Owner; }
        }

        /// <summary>True when this client owns the view and so writes its state.</summary>
        public bool IsMine
        {
            get { return m_IsMine; }
        }

        internal void SetOwnership(int viewID, Player owner, bool isMine)
        {
            m_ViewID = viewID;
            m_Owner = owner;
            m_IsMine = isMine;
        }
    }

    /// <summary>
    /// A component whose state travels with its PhotonView: the owner's copy writes into the
    /// stream, the other copies read from it.
    /// </summary>
    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>About a serialized view update; the game reads nothing of it.</summary>
    public struct PhotonMessageInfo
    {
    }
}
