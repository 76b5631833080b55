/*
 * Room list entry: shows a room name and, on click, asks the scene's LobbyManager to join that
 * room.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;
using Photon.Realtime;

public class RoomItem : MonoBehaviour
{
    public Text roomName;
    LobbyManager manager;

    void Start()
    {
        manager = FindObjectOfType<LobbyManager>();
    }

    public void SetRoomName(string _roomName)
    {
        roomName.text = _roomName;
    }

    public void OnClickItem()
    {
        try
        {
            // The shown text is the room name used; exceptions are caught and ignored.
            manager.JoinRoom(roomName.text);
        }
        catch
        {
        }
    }
}
