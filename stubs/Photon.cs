// Stand-in for Photon PUN (Photon.Pun, Photon.Realtime): a client of the loopback relay in Relay.cs,
// which stands in for Photon's cloud. Its address is $PHOTON_SERVER (host:port, localhost:5055 by
// default); the first client that finds nothing listening there starts the relay in its process.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName = "";
        internal int ActorNumber;
    }

    public class RoomInfo
    {
        public string Name;
    }

    public class Room
    {
        internal readonly List<Player> Players = new List<Player>();
        public int PlayerCount => Players.Count;
    }

    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public enum DisconnectCause { DisconnectByClientLogic, DisconnectByServerLogic }
}

namespace Photon.Pun
{
    public enum RpcTarget { All, Others, MasterClient, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    /// <summary>
    /// Only these six callbacks exist; the real class also offers OnCreatedRoom, OnJoinedLobby,
    /// OnLeftRoom, OnJoinRoomFailed and more.
    /// </summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList) { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
    }

    public class PhotonView : Behaviour
    {
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (!PhotonNetwork.IsConnected)
                return;
            // Arguments travel as text tagged int, bool or string, so any other type, such as a
            // float, reaches the other clients as a string, unlike PUN, which keeps the type.
            bool here = target == RpcTarget.MasterClient && PhotonNetwork.IsMasterClient;
            // Sent first, then run here, so the others get it before any call that it makes.
            if (!here)
                PhotonNetwork.Send(new object[] { "rpc", target, methodName }.Concat(parameters.Select(p =>
                    p is int ? "i" + p : p is bool ? "b" + p : "s" + p)).ToArray());
            if (here || target == RpcTarget.All || target == RpcTarget.AllBuffered)
                Invoke(methodName, parameters);
        }

        /// <summary>Runs the [PunRPC] method of that name on the components of this view's object.</summary>
        internal void Invoke(string methodName, object[] parameters)
        {
            foreach (var component in gameObject.components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null && method.IsDefined(typeof(PunRPC)))
                    method.Invoke(component, parameters);
            }
        }
    }

    public static class PhotonNetwork
    {
        public static Player LocalPlayer { get; } = new Player();
        public static string NickName { get => LocalPlayer.NickName; set => LocalPlayer.NickName = value; }
        public static bool AutomaticallySyncScene;
        public static Room CurrentRoom { get; private set; }
        public static bool IsConnected => link != null;
        public static bool IsMasterClient => CurrentRoom != null && CurrentRoom.Players[0] == LocalPlayer;
        public static Player[] PlayerList => CurrentRoom.Players.ToArray();

        static TcpClient link;
        static StreamWriter output;
        /// <summary>Lines from the relay, each with the link it came by; a stale link's are dropped.</summary>
        static readonly ConcurrentQueue<(TcpClient link, string[] message)> inbox = new ConcurrentQueue<(TcpClient, string[])>();

        public static bool ConnectUsingSettings()
        {
            if (link != null)
                return false;
            var address = (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055").Split(':');
            int port = int.Parse(address[1]);
            try
            {
                link = new TcpClient(address[0], port);
            }
            catch (SocketException)
            {
                try { Relay.Start(port); } catch (SocketException) { }
                link = new TcpClient(address[0], port);
            }
            var connection = link;
            output = new StreamWriter(link.GetStream()) { AutoFlush = true };
            new Thread(() =>
            {
                try
                {
                    var reader = new StreamReader(connection.GetStream());
                    for (string line; (line = reader.ReadLine()) != null;)
                        inbox.Enqueue((connection, line.Split('\t')));
                }
                catch (Exception) { }
                inbox.Enqueue((connection, new[] { "disconnected", "DisconnectByServerLogic" }));
            }) { IsBackground = true }.Start();
            return Send("hello", NickName);
        }

        public static void Disconnect()
        {
            if (link == null)
                return;
            link.Close();
            link = null;
            CurrentRoom = null;
            inbox.Enqueue((null, new[] { "disconnected", "DisconnectByClientLogic" }));
        }

        public static bool JoinLobby() => Send("lobby");
        public static bool CreateRoom(string roomName, RoomOptions roomOptions) => Send("create", roomName, roomOptions.MaxPlayers);
        public static bool JoinRoom(string roomName) => Send("join", roomName);

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (!Send("leave"))
                return false;
            CurrentRoom = null;
            return true;
        }

        public static void LoadLevel(string levelName)
        {
            SceneManager.LoadScene(levelName);
            if (AutomaticallySyncScene && CurrentRoom != null)
                Send("load", levelName);
        }

        internal static bool Send(params object[] parts)
        {
            if (link == null)
                return false;
            output.WriteLine(string.Join("\t", parts));
            return true;
        }

        /// <summary>Called by the player loop at the start of a frame; paused while a scene load is pending.</summary>
        internal static void Dispatch()
        {
            while (PlayerLoop.pending == null && inbox.TryDequeue(out var item))
                if (item.link == link)
                    PlayerLoop.Run(() => Handle(item.message));
        }

        static void Handle(string[] m)
        {
            switch (m[0])
            {
                case "welcome":
                    LocalPlayer.ActorNumber = int.Parse(m[1]);
                    Callback(c => c.OnConnectedToMaster());
                    break;
                case "rooms":
                    // Each update carries the whole room list, which replaces the shown rows; real
                    // PUN sends only the rooms that changed, marking closed ones RemovedFromList.
                    var rooms = m.Skip(1).Select(name => new RoomInfo { Name = name }).ToList();
                    Callback(c => c.OnRoomListUpdate(rooms));
                    break;
                case "joined":
                    CurrentRoom = new Room();
                    for (int i = 1; i < m.Length; i += 2)
                        CurrentRoom.Players.Add(int.Parse(m[i]) == LocalPlayer.ActorNumber ? LocalPlayer : new Player { ActorNumber = int.Parse(m[i]), NickName = m[i + 1] });
                    Callback(c => c.OnJoinedRoom());
                    break;
                case "entered" when CurrentRoom != null:
                    var player = new Player { ActorNumber = int.Parse(m[1]), NickName = m[2] };
                    CurrentRoom.Players.Add(player);
                    Callback(c => c.OnPlayerEnteredRoom(player));
                    break;
                case "left" when CurrentRoom != null:
                    var leaver = CurrentRoom.Players.First(p => p.ActorNumber == int.Parse(m[1]));
                    CurrentRoom.Players.Remove(leaver);
                    Callback(c => c.OnPlayerLeftRoom(leaver));
                    break;
                case "rpc":
                    // The call goes to the first PhotonView in the scene, whatever view sent it;
                    // real PUN routes it by the view's ViewID.
                    UnityEngine.Object.FindObjectOfType<PhotonView>()?.Invoke(m[1], m.Skip(2).Select(a =>
                        a[0] == 'i' ? int.Parse(a[1..]) : a[0] == 'b' ? bool.Parse(a[1..]) : (object)a[1..]).ToArray());
                    break;
                case "load":
                    if (AutomaticallySyncScene)
                        SceneManager.LoadScene(m[1]);
                    break;
                case "disconnected":
                    link = null;
                    CurrentRoom = null;
                    Callback(c => c.OnDisconnected(Enum.Parse<DisconnectCause>(m[1])));
                    break;
            }
        }

        /// <summary>Callbacks go to the MonoBehaviourPunCallbacks of the loaded scene.</summary>
        static void Callback(Action<MonoBehaviourPunCallbacks> callback)
        {
            foreach (var target in PlayerLoop.Components().OfType<MonoBehaviourPunCallbacks>())
                PlayerLoop.Run(() => callback(target));
        }
    }
}
