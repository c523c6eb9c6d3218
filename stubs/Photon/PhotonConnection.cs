// Stand-in for the transport of PUN 2's client (Photon.Pun; the Photon library is not available
// here): the client's link to the relay that stands in for the Photon cloud (stubs/PhotonServer),
// one JSON object a line over TCP. A background thread reads the lines into a queue that
// PhotonNetwork empties on the main thread; when the link breaks it queues {"op":"closed"}. Also the
// wire form of the values that properties and PhotonStream carry: int, string, bool and float, each
// as [type letter, value] so that it keeps its type, and null.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;

namespace Photon.Pun
{
    internal sealed class PhotonConnection
    {
        private readonly TcpClient m_Client;
        private readonly StreamWriter m_Out;
        private readonly ConcurrentQueue<JsonObject> m_Inbox = new ConcurrentQueue<JsonObject>();

        /// <summary>Connects to address, "host:port"; throws when it is malformed or nobody answers there.</summary>
        internal PhotonConnection(string address)
        {
            int colon = address.LastIndexOf(':');
            int port;
            if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out port))
            {
                throw new FormatException("'" + address + "' is not host:port");
            }
            m_Client = new TcpClient();
            m_Client.NoDelay = true;
            m_Client.Connect(address.Substring(0, colon), port);
            NetworkStream stream = m_Client.GetStream();
            m_Out = new StreamWriter(stream, new UTF8Encoding(false));
            m_Out.NewLine = "\n";
            m_Out.AutoFlush = true;
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            Thread thread = new Thread(() => Read(reader));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Read(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject message = JsonNode.Parse(line) as JsonObject;
                    if (message != null)
                    {
                        m_Inbox.Enqueue(message);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is JsonException)
            {
            }
            JsonObject closed = new JsonObject();
            closed["op"] = "closed";
            m_Inbox.Enqueue(closed);
        }

        /// <summary>The next message received, left in the queue.</summary>
        internal bool TryPeek(out JsonObject message)
        {
            return m_Inbox.TryPeek(out message);
        }

        internal bool TryDequeue(out JsonObject message)
        {
            return m_Inbox.TryDequeue(out message);
        }

        /// <summary>Sends one message; a broken link shows as "closed" from the reading thread.</summary>
        internal void Send(JsonObject message)
        {
            try
            {
                m_Out.WriteLine(message.ToJsonString());
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        internal void Close()
        {
            m_Client.Close();
        }

        #region Values

        internal static JsonNode Encode(object value)
        {
            JsonArray typed = new JsonArray();
            if (value is int)
            {
                typed.Add("i");
                typed.Add((int)value);
            }
            else if (value is string)
            {
                typed.Add("s");
                typed.Add((string)value);
            }
            else if (value is bool)
            {
                typed.Add("b");
                typed.Add((bool)value);
            }
            else if (value is float)
            {
                typed.Add("f");
                typed.Add((float)value);
            }
            else if (value == null)
            {
                return null;
            }
            else
            {
                throw new ArgumentException("Photon stand-in: a " + value.GetType().Name + " cannot be sent (int, string, bool, float)");
            }
            return typed;
        }

        internal static object Decode(JsonNode node)
        {
            JsonArray typed = node as JsonArray;
            if (typed == null || typed.Count != 2)
            {
                return null;
            }
            switch ((string)typed[0])
            {
                case "i": return (int)typed[1];
                case "s": return (string)typed[1];
                case "b": return (bool)typed[1];
                case "f": return (float)typed[1];
                default: return null;
            }
        }

        internal static JsonArray EncodeValues(object[] values)
        {
            JsonArray array = new JsonArray();
            foreach (object value in values)
            {
                array.Add(Encode(value));
            }
            return array;
        }

        internal static object[] DecodeValues(JsonArray array)
        {
            object[] values = new object[array == null ? 0 : array.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Decode(array[i]);
            }
            return values;
        }

        /// <summary>Properties by their keys' text; a null value is kept, as it removes its key.</summary>
        internal static JsonObject EncodeTable(Hashtable table)
        {
            JsonObject encoded = new JsonObject();
            foreach (KeyValuePair<object, object> pair in table)
            {
                encoded[pair.Key.ToString()] = Encode(pair.Value);
            }
            return encoded;
        }

        internal static Hashtable DecodeTable(JsonObject encoded)
        {
            Hashtable table = new Hashtable();
            if (encoded != null)
            {
                foreach (KeyValuePair<string, JsonNode> pair in encoded)
                {
                    table[pair.Key] = Decode(pair.Value);
                }
            }
            return table;
        }

        #endregion
    }
}
