// Stand-in for Photon Realtime's client types (Photon.Realtime; the Photon library is not available
// here): Player, RoomInfo, Room, RoomOptions and DisconnectCause, holding what the game and
// RK_Multiplayer read. The client (PhotonNetwork) owns and fills them; the game only reads them,
// sets its own player's properties and opens or closes its room, which the client sends on to the
// server.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;

namespace Photon.Realtime
{
    /// <summary>Why the client is not, or no longer, connected (reported by OnDisconnected).</summary>
    public enum DisconnectCause
    {
        None,
        /// <summary>The connection to the server could not be made.</summary>
        ExceptionOnConnect,
        /// <summary>The client called Disconnect().</summary>
        DisconnectByClientLogic,
        /// <summary>The connection to the server broke.</summary>
        Exception
    }

    /// <summary>One player: the local one, or one of the others in the current room.</summary>
    public class Player
    {
        private int m_ActorNumber;
        private string m_NickName;
        private readonly bool m_IsLocal;
        private readonly Hashtable m_CustomProperties = new Hashtable();

        internal Player(int actorNumber, string nickName, bool isLocal)
        {
            m_ActorNumber = actorNumber;
            m_NickName = nickName ?? "";
            m_IsLocal = isLocal;
        }

        /// <summary>Number of the player in its room; -1 while the local player is in no room.</summary>
        public int ActorNumber
        {
            get { return m_ActorNumber; }
            internal set { m_ActorNumber = value; }
        }

        public string NickName
        {
            get { return m_NickName; }
            set { m_NickName = value ?? ""; }
        }

        public bool IsLocal
        {
            get { return m_IsLocal; }
        }

        /// <summary>True when this player is the master client of the current room.</summary>
        public bool IsMasterClient
        {
            get
            {
                Room room = PhotonNetwork.CurrentRoom;
                return null != room && room.MasterClientId == m_ActorNumber;
            }
        }

        /// <summary>The player's properties; change them through SetCustomProperties.</summary>
        public Hashtable CustomProperties
        {
            get { return m_CustomProperties; }
        }

        /// <summary>
        /// Merges the given properties into this player's (a null value removes its key) and, in a
        /// room, sends them to the others (OnPlayerPropertiesUpdate on every client). Only the local
        /// player's properties can be set; returns false for another player.
        /// </summary>
        public bool SetCustomProperties(Hashtable propertiesToSet)
        {
            if (!m_IsLocal || null == propertiesToSet)
            {
                return false;
            }
            MergeProperties(propertiesToSet);
            PhotonNetwork.SendProperties(propertiesToSet);
            return true;
        }

        internal void MergeProperties(Hashtable propertiesToSet)
        {
            foreach (KeyValuePair<object, object> pair in propertiesToSet)
            {
                if (null == pair.Value)
                {
                    m_CustomProperties.Remove(pair.Key);
                }
                else
                {
                    m_CustomProperties[pair.Key] = pair.Value;
                }
            }
        }

        public override string ToString()
        {
            return "#" + m_ActorNumber + " '" + m_NickName + "'";
        }
    }

    /// <summary>A room as the lobby's room list shows it.</summary>
    public class RoomInfo
    {
        private readonly string m_Name;
        protected bool m_IsOpen;
        protected int m_PlayerCount;
        private readonly int m_MaxPlayers;
        private bool m_RemovedFromList;

        internal RoomInfo(string name, bool isOpen, int playerCount, int maxPlayers)
        {
            m_Name = name;
            m_IsOpen = isOpen;
            m_PlayerCount = playerCount;
            m_MaxPlayers = maxPlayers;
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>Whether others can still join.</summary>
        public bool IsOpen
        {
            get { return m_IsOpen; }
        }

        public virtual int PlayerCount
        {
            get { return m_PlayerCount; }
        }

        /// <summary>Most players the room takes; 0 means no limit.</summary>
        public int MaxPlayers
        {
            get { return m_MaxPlayers; }
        }

        /// <summary>In a room list update: the room is no longer listed (gone, closed, hidden or full).</summary>
        public bool RemovedFromList
        {
            get { return m_RemovedFromList; }
            internal set { m_RemovedFromList = value; }
        }
    }

    /// <summary>The room the client is in, with its players and master client.</summary>
    public class Room : RoomInfo
    {
        private readonly SortedDictionary<int, Player> m_Players = new SortedDictionary<int, Player>();
        private int m_MasterClientId;

        internal Room(string name, bool isOpen, int maxPlayers) : base(name, isOpen, 0, maxPlayers)
        {
        }

        /// <summary>Whether others can still join; the room's players may close it (sent to the server).</summary>
        public new bool IsOpen
        {
            get { return m_IsOpen; }
            set
            {
                m_IsOpen = value;
                PhotonNetwork.SendRoomOpen(this);
            }
        }

        public override int PlayerCount
        {
            get { return m_Players.Count; }
        }

        /// <summary>Actor number of the master client.</summary>
        internal int MasterClientId
        {
            get { return m_MasterClientId; }
            set { m_MasterClientId = value; }
        }

        /// <summary>The players in the room, by actor number.</summary>
        internal Player[] PlayersByActorNumber()
        {
            Player[] players = new Player[m_Players.Count];
            m_Players.Values.CopyTo(players, 0);
            return players;
        }

        internal void AddPlayer(Player player)
        {
            m_Players[player.ActorNumber] = player;
        }

        internal void RemovePlayer(int actorNumber)
        {
            m_Players.Remove(actorNumber);
        }

        /// <summary>The player with that actor number, or null.</summary>
        internal Player GetPlayer(int actorNumber)
        {
            Player player;
            return m_Players.TryGetValue(actorNumber, out player) ? player : null;
        }
    }

    /// <summary>Options of a room to create.</summary>
    public class RoomOptions
    {
        /// <summary>Most players the room takes; 0 means no limit.</summary>
        public int MaxPlayers = 0;
        /// <summary>Whether others can join it.</summary>
        public bool IsOpen = true;
        /// <summary>Whether it shows in the lobby's room list.</summary>
        public bool IsVisible = true;
    }
}
