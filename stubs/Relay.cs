// Stand-in for Photon's cloud: a small relay on the loopback that holds the lobby and the rooms and
// passes the clients' calls on, in plain text lines, one message a line, its parts split by tabs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Photon.Realtime
{
    public class Relay
    {
        class Client
        {
            public int Id;
            public string Nick;
            public StreamWriter Output;
            public bool InLobby;
            public RelayRoom Room;
        }

        class RelayRoom
        {
            public string Name;
            public int MaxPlayers;
            public readonly List<Client> Players = new List<Client>();
            public readonly List<string> Buffered = new List<string>();
        }

        readonly List<Client> clients = new List<Client>();
        readonly Dictionary<string, RelayRoom> rooms = new Dictionary<string, RelayRoom>();
        int lastId;

        /// <summary>A new relay on the port (0: a free one), served by background threads; returns the port.</summary>
        public static int Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var relay = new Relay();
            new Thread(() =>
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    new Thread(() => relay.Serve(tcp)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        void Serve(TcpClient tcp)
        {
            var client = new Client { Output = new StreamWriter(tcp.GetStream()) { AutoFlush = true } };
            lock (clients)
            {
                client.Id = ++lastId;
                clients.Add(client);
            }
            try
            {
                var reader = new StreamReader(tcp.GetStream());
                for (string line; (line = reader.ReadLine()) != null;)
                    lock (clients)
                        Handle(client, line.Split('\t'));
            }
            catch (IOException) { }
            lock (clients)
            {
                Leave(client);
                clients.Remove(client);
            }
            tcp.Close();
        }

        void Handle(Client client, string[] m)
        {
            var room = client.Room;
            switch (m[0])
            {
                case "hello":
                    client.Nick = m[1];
                    Send(client, "welcome", client.Id);
                    break;
                case "lobby" when room == null:
                    client.InLobby = true;
                    Send(client, RoomList());
                    break;
                // A create under a name already taken, and a join to a missing or full room, get
                // no reply, so the client is never told; Photon answers them with
                // OnCreateRoomFailed and OnJoinRoomFailed.
                case "create" when room == null && !rooms.ContainsKey(m[1]):
                    Join(client, rooms[m[1]] = new RelayRoom { Name = m[1], MaxPlayers = int.Parse(m[2]) });
                    break;
                case "join" when room == null && rooms.TryGetValue(m[1], out var target) && target.Players.Count < target.MaxPlayers:
                    Join(client, target);
                    break;
                case "leave":
                    Leave(client);
                    break;
                case "load" when room != null:
                    Others(client, string.Join("\t", m));
                    break;
                case "rpc" when room != null:
                    string call = string.Join("\t", m.Where((_, i) => i != 1));
                    if (m[1] == "MasterClient")
                        Send(room.Players[0], call);
                    else
                        Others(client, call);
                    if (m[1] == "AllBuffered")
                        room.Buffered.Add(call);
                    break;
            }
        }

        void Join(Client client, RelayRoom room)
        {
            room.Players.ForEach(p => Send(p, "entered", client.Id, client.Nick));
            client.InLobby = false;
            client.Room = room;
            room.Players.Add(client);
            Send(client, new object[] { "joined" }.Concat(room.Players.SelectMany(p => new object[] { p.Id, p.Nick })).ToArray());
            room.Buffered.ForEach(call => Send(client, call));
            RoomsChanged();
        }

        void Leave(Client client)
        {
            var room = client.Room;
            client.InLobby = false;
            if (room == null)
                return;
            room.Players.Remove(client);
            client.Room = null;
            room.Players.ForEach(p => Send(p, "left", client.Id));
            if (room.Players.Count == 0)
                rooms.Remove(room.Name);
            RoomsChanged();
        }

        void Others(Client client, params object[] parts) =>
            client.Room?.Players.Where(p => p != client).ToList().ForEach(p => Send(p, parts));

        string RoomList() => string.Join("\t", rooms.Keys.Prepend("rooms"));

        void RoomsChanged() => clients.Where(c => c.InLobby).ToList().ForEach(c => Send(c, RoomList()));

        static void Send(Client client, params object[] parts)
        {
            try { client.Output.WriteLine(string.Join("\t", parts)); } catch (IOException) { }
        }
    }
}
