/*
 * Shows a Photon player's nickname in a Text and, through ApplyLocalChanges, tints it pale pink at
 * 80% opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class PlayerItem : MonoBehaviour
{
    public Text playerName;

    public void SetPlayerInfo(Player _player)
    {
        playerName.text = _player.NickName;
    }


    public void ApplyLocalChanges()
    {
        playerName.color = new Color(1f, 0.8f, 0.8f, 0.8f);
    }
}
