// Stand-in for the Photon cloud (Photon's servers are not available here): a small relay for the
// PUN client stand-in in stubs/Photon. It listens on 127.0.0.1 only, on the port given as its first
// argument or in RAWSIKO_PHOTON_PORT (none or 0: a free port), and prints the port it listens on.
// Protocol: one JSON object a line over TCP, both ways, {"op": NAME, ...}. The client sends connect,
// joinLobby, leaveLobby, create, join, leave, props, open, inst and data; the relay answers connected,
// joinedLobby, leftLobby, rooms, joined, failed, left, and tells the room of entered, gone, props,
// inst and data. It keeps the rooms (name, open, visible, max players), the players in each (actor
// number, nickname, properties, master client, a new master when the master leaves), sends the
// lobby's room list to the lobby's members when it changes, and passes on network instantiations
// (kept for late joiners, dropped when their owner leaves) and serialized view data to the other
// players of the room. Values are passed on as they came.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Rawsiko.PhotonServer
{
    public static class Relay
    {
        /// <summary>One connected client.</summary>
        private sealed class Peer
        {
            public StreamWriter Out;
            public string NickName = "";
            public JsonObject Properties = new JsonObject();
            public Room Room;
            public int ActorNumber;
            public bool InLobby;
        }

        private sealed class Room
        {
            public string Name;
            public bool IsOpen;
            public bool IsVisible;
            /// <summary>0 means no limit.</summary>
            public int MaxPlayers;
            public int NextActorNumber = 1;
            public int MasterClientId;
            public readonly List<Peer> Players = new List<Peer>();
            /// <summary>The "inst" messages of the players in the room, replayed to late joiners.</summary>
            public readonly List<JsonObject> Instantiations = new List<JsonObject>();
        }

        // Every handler runs under this lock, one message at a time.
        private static readonly object s_Lock = new object();
        private static readonly List<Peer> s_Peers = new List<Peer>();
        private static readonly Dictionary<string, Room> s_Rooms = new Dictionary<string, Room>();

        public static int Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RAWSIKO_PHOTON_PORT");
            int port = 0;
            if (!string.IsNullOrEmpty(setting) && (!int.TryParse(setting, out port) || port < 0 || port > 65535))
            {
                Console.Error.WriteLine("usage: PhotonServer [PORT] (or RAWSIKO_PHOTON_PORT); none or 0 takes a free port");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Photon relay listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            Peer peer = new Peer();
            peer.Out = new StreamWriter(stream, new UTF8Encoding(false));
            peer.Out.NewLine = "\n";
            peer.Out.AutoFlush = true;
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            lock (s_Lock)
            {
                s_Peers.Add(peer);
            }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject message;
                    try
                    {
                        message = JsonNode.Parse(line) as JsonObject;
                    }
                    catch (JsonException)
                    {
                        message = null;
                    }
                    if (message == null)
                    {
                        continue;
                    }
                    lock (s_Lock)
                    {
                        Handle(peer, message);
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                lock (s_Lock)
                {
                    Leave(peer);
                    s_Peers.Remove(peer);
                }
                client.Close();
            }
        }

        private static void Handle(Peer peer, JsonObject message)
        {
            Room room = peer.Room;
            switch ((string)message["op"])
            {
                case "connect":
                    peer.NickName = (string)message["name"] ?? "";
                    Send(peer, Message("connected"));
                    break;
                case "joinLobby":
                    peer.InLobby = true;
                    Send(peer, Message("joinedLobby"));
                    Send(peer, RoomList());
                    break;
                case "leaveLobby":
                    peer.InLobby = false;
                    Send(peer, Message("leftLobby"));
                    break;
                case "create":
                case "join":
                    Enter(peer, message);
                    break;
                case "leave":
                    Leave(peer);
                    Send(peer, Message("left"));
                    break;
                case "props":
                    Merge(peer.Properties, message["props"] as JsonObject);
                    if (room != null)
                    {
                        JsonObject changed = Message("props");
                        changed["actor"] = peer.ActorNumber;
                        changed["props"] = message["props"]?.DeepClone();
                        SendToRoom(room, changed, null);
                    }
                    break;
                case "open":
                    if (room != null)
                    {
                        room.IsOpen = (bool)message["value"];
                        RoomsChanged();
                    }
                    break;
                case "inst":
                case "data":
                    if (room != null)
                    {
                        message["actor"] = peer.ActorNumber;
                        if ("inst" == (string)message["op"])
                        {
                            room.Instantiations.Add(message);
                        }
                        SendToRoom(room, message, peer);
                    }
                    break;
            }
        }

        /// <summary>Creates the room and joins it, or joins it: "joined" and the room's instantiations, or "failed".</summary>
        private static void Enter(Peer peer, JsonObject message)
        {
            bool create = "create" == (string)message["op"];
            string name = (string)message["room"] ?? "";
            Room room;
            s_Rooms.TryGetValue(name, out room);
            string refusal = null;
            int code = 0;
            if (peer.Room != null)
            {
                refusal = "already in a room";
                code = 32767;
            }
            else if (create && room != null)
            {
                refusal = "a room named '" + name + "' exists";
                code = 32766;
            }
            else if (!create && room == null)
            {
                refusal = "no room named '" + name + "'";
                code = 32758;
            }
            else if (!create && !room.IsOpen)
            {
                refusal = "room '" + name + "' is closed";
                code = 32764;
            }
            else if (!create && room.MaxPlayers > 0 && room.Players.Count >= room.MaxPlayers)
            {
                refusal = "room '" + name + "' is full";
                code = 32765;
            }
            if (refusal != null)
            {
                JsonObject failed = Message("failed");
                failed["of"] = create ? "create" : "join";
                failed["code"] = code;
                failed["msg"] = refusal;
                Send(peer, failed);
                return;
            }
            if (create)
            {
                room = new Room();
                room.Name = name;
                room.MaxPlayers = (int?)message["max"] ?? 0;
                room.IsOpen = (bool?)message["open"] ?? true;
                room.IsVisible = (bool?)message["visible"] ?? true;
                s_Rooms[name] = room;
            }

            peer.NickName = (string)message["name"] ?? peer.NickName;
            Merge(peer.Properties, message["props"] as JsonObject);
            peer.Room = room;
            peer.ActorNumber = room.NextActorNumber++;
            peer.InLobby = false;
            room.Players.Add(peer);
            if (room.MasterClientId == 0)
            {
                room.MasterClientId = peer.ActorNumber;
            }

            JsonObject joined = Message("joined");
            joined["room"] = room.Name;
            joined["open"] = room.IsOpen;
            joined["max"] = room.MaxPlayers;
            joined["actor"] = peer.ActorNumber;
            joined["master"] = room.MasterClientId;
            JsonArray players = new JsonArray();
            foreach (Peer player in room.Players)
            {
                players.Add(Describe(player, new JsonObject()));
            }
            joined["players"] = players;
            Send(peer, joined);
            foreach (JsonObject instantiation in room.Instantiations)
            {
                Send(peer, instantiation);
            }
            SendToRoom(room, Describe(peer, Message("entered")), peer);
            RoomsChanged();
        }

        /// <summary>Takes the peer out of its room: its instantiations go, the others learn who left and who is master.</summary>
        private static void Leave(Peer peer)
        {
            Room room = peer.Room;
            if (room == null)
            {
                return;
            }
            int actor = peer.ActorNumber;
            room.Players.Remove(peer);
            room.Instantiations.RemoveAll(i => (int)i["actor"] == actor);
            peer.Room = null;
            peer.ActorNumber = 0;
            if (room.Players.Count == 0)
            {
                s_Rooms.Remove(room.Name);
            }
            else
            {
                if (room.MasterClientId == actor)
                {
                    // The player who has been in the room longest takes over.
                    room.MasterClientId = room.Players[0].ActorNumber;
                    foreach (Peer player in room.Players)
                    {
                        room.MasterClientId = Math.Min(room.MasterClientId, player.ActorNumber);
                    }
                }
                JsonObject gone = Message("gone");
                gone["actor"] = actor;
                gone["master"] = room.MasterClientId;
                SendToRoom(room, gone, null);
            }
            RoomsChanged();
        }

        #region Messages

        private static JsonObject Message(string op)
        {
            JsonObject message = new JsonObject();
            message["op"] = op;
            return message;
        }

        private static JsonObject Describe(Peer player, JsonObject into)
        {
            into["actor"] = player.ActorNumber;
            into["name"] = player.NickName;
            into["props"] = player.Properties.DeepClone();
            return into;
        }

        /// <summary>The rooms the lobby lists: visible, open and not full.</summary>
        private static JsonObject RoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (Room room in s_Rooms.Values)
            {
                if (room.IsVisible && room.IsOpen && (room.MaxPlayers == 0 || room.Players.Count < room.MaxPlayers))
                {
                    JsonObject info = new JsonObject();
                    info["name"] = room.Name;
                    info["open"] = room.IsOpen;
                    info["count"] = room.Players.Count;
                    info["max"] = room.MaxPlayers;
                    rooms.Add(info);
                }
            }
            JsonObject list = Message("rooms");
            list["rooms"] = rooms;
            return list;
        }

        private static void RoomsChanged()
        {
            string list = RoomList().ToJsonString();
            foreach (Peer peer in s_Peers)
            {
                if (peer.InLobby)
                {
                    Send(peer, list);
                }
            }
        }

        /// <summary>A null value removes its key, as in Photon's properties.</summary>
        private static void Merge(JsonObject properties, JsonObject changes)
        {
            if (changes == null)
            {
                return;
            }
            foreach (KeyValuePair<string, JsonNode> change in changes)
            {
                properties.Remove(change.Key);
                if (change.Value != null)
                {
                    properties[change.Key] = change.Value.DeepClone();
                }
            }
        }

        private static void SendToRoom(Room room, JsonObject message, Peer except)
        {
            string line = message.ToJsonString();
            foreach (Peer player in room.Players)
            {
                if (player != except)
                {
                    Send(player, line);
                }
            }
        }

        private static void Send(Peer peer, JsonObject message)
        {
            Send(peer, message.ToJsonString());
        }

        // A peer that cannot be written to is gone: its reading thread ends and takes it out.
        private static void Send(Peer peer, string line)
        {
            try
            {
                peer.Out.WriteLine(line);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        #endregion
    }
}
