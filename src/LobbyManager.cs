/*
 * Every list shown here is rebuilt whole from Photon callbacks: OnRoomListUpdate destroys the room
 * rows and makes one per listed room, while joining and players entering or leaving destroy the
 * player rows and remake them from PhotonNetwork.PlayerList. The play button's visibility is
 * recomputed each frame. Starting loads OnlineGame with LoadLevel, which, with
 * AutomaticallySyncScene set when connecting, also moves the other client.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

/// <summary>
/// The Lobby scene: lists the rooms, creates and joins them, lists the room's players, and lets the
/// master client start the duel once the room holds 2 players.
/// </summary>
public class LobbyManager : MonoBehaviourPunCallbacks
{
    public InputField roomInput;
    public RoomItem roomItemPrefab;
    public Transform contentObject;
    public PlayerItem playerItemPrefab;
    public Transform playerItemParent;
    public Button playButton;

    private List<RoomItem> roomItemsList = new List<RoomItem>();
    private List<PlayerItem> playerItemsList = new List<PlayerItem>();

    void Start()
    {
        PhotonNetwork.JoinLobby();
    }

    public void OnClickCreate()
    {
        if (roomInput.text.Length >= 1)
        {
            // With MaxPlayers 2 a third client's join is refused, which keeps the duel at two.
            PhotonNetwork.CreateRoom(roomInput.text, new RoomOptions() { MaxPlayers = 2 });
        }
    }

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        foreach (RoomItem item in roomItemsList)
        {
            Destroy(item.gameObject);
        }
        roomItemsList.Clear();

        foreach (RoomInfo room in roomList)
        {
            RoomItem newRoom = Instantiate(roomItemPrefab, contentObject);
            newRoom.SetRoomName(room.Name);
            roomItemsList.Add(newRoom);
        }
    }

    public void JoinRoom(string roomName)
    {
        PhotonNetwork.JoinRoom(roomName);
    }

    public override void OnJoinedRoom()
    {
        UpdatePlayerList();
    }

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        UpdatePlayerList();
    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        UpdatePlayerList();
    }

    void UpdatePlayerList()
    {
        foreach (PlayerItem item in playerItemsList)
        {
            Destroy(item.gameObject);
        }
        playerItemsList.Clear();

        foreach (Player player in PhotonNetwork.PlayerList)
        {
            PlayerItem newPlayerItem = Instantiate(playerItemPrefab, playerItemParent);
            newPlayerItem.SetPlayerInfo(player);
            if (player == PhotonNetwork.LocalPlayer)
            {
                newPlayerItem.ApplyLocalChanges();
            }
            playerItemsList.Add(newPlayerItem);
        }
    }

    void Update()
    {
        // IsMasterClient is false while CurrentRoom is null, so PlayerCount is read only inside a
        // room.
        playButton.gameObject.SetActive(PhotonNetwork.IsMasterClient && PhotonNetwork.CurrentRoom.PlayerCount >= 2);
    }

    public void OnClickPlayButton()
    {
        PhotonNetwork.LoadLevel("OnlineGame");
    }
}
