/*
 * Runs two or three player processes on one port and checks lobby, duel, restart and leave
 * behaviour from each player's screen. Player starts and keeps each process so that Dispose kills
 * any still running. Duel, through Play, takes both players from connecting, through creating and
 * joining a room, into the online game. Where a step must have no effect, a test sleeps and sends
 * a short wait before checking, so that a late reply would show.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Photon.Realtime;
using Xunit;

public class OnlineTests : IDisposable
{
    readonly List<ConsolePlayer> players = new List<ConsolePlayer>();

    ConsolePlayer Player(int port)
    {
        players.Add(new ConsolePlayer(port));
        // Returns the process just added; the list keeps it for Dispose.
        return players[^1];
    }

    public void Dispose() => players.ForEach(player => player.Dispose());

    /// <summary>Alice and Bob connect, and the duel starts.</summary>
    (ConsolePlayer alice, ConsolePlayer bob) Duel(int port)
    {
        ConsolePlayer alice = Player(port), bob = Player(port);
        alice.Connect("Alice");
        bob.Connect("Bob");
        Play(alice, bob);
        return (alice, bob);
    }

    /// <summary>Alice makes the room, Bob joins it from his lobby, Alice starts the duel.</summary>
    static void Play(ConsolePlayer alice, ConsolePlayer bob)
    {
        alice.Do("set roomInput Duel");
        alice.Do("click OnClickCreate");
        // Each Until waits on the other process. Bob must see the room before joining, and Alice's
        // play button appears only once Bob is in.
        alice.Until("playerName: Alice");
        bob.Until("roomName: Duel");
        bob.Do("click OnClickItem");
        bob.Until("playerName: Bob");
        alice.Until("playButton: button");
        Assert.StartsWith("== OnlineGame", alice.Do("click OnClickPlayButton"));
        bob.Until("== OnlineGame");
        Thread.Sleep(200); // Bob's start reaches Alice.
    }

    [Fact]
    public void NameAndConnectOpensTheLobby()
    {
        var player = Player(Relay.Start(0));
        player.Do("click ToEnterName");
        player.Do("click OnClickConnect");
        // An empty name does not connect: after the pause the screen is still on EnterName.
        Thread.Sleep(200);
        Assert.StartsWith("== EnterName", player.Do("wait 0.1"));
        player.Connect("Alice");
    }

    [Fact]
    public void LobbyCreatesListsAndJoinsRoomsThenStartsTheDuel()
    {
        int port = Relay.Start(0);
        ConsolePlayer alice = Player(port), bob = Player(port), carol = Player(port);
        alice.Connect("Alice");
        bob.Connect("Bob");
        carol.Connect("Carol");
        alice.Do("click OnClickCreate");
        Thread.Sleep(200);
        // With no room name set, creating makes no room.
        Assert.DoesNotContain("playerName", alice.Do("wait 0.1"));
        alice.Do("set roomInput Duel");
        alice.Do("click OnClickCreate");
        Assert.Contains("playerName: Alice RGBA(1.000, 0.800, 0.800, 0.800)\n", alice.Until("playerName"));
        // The play button shows only for the creator, and only once a second player has joined.
        Assert.DoesNotContain("playButton", alice.Screen);
        bob.Until("roomName: Duel");
        bob.Do("click OnClickItem");
        // Only the local player's own entry carries a colour, so each screen shows the other
        // player's name plain.
        Assert.Contains("playerName: Alice\nplayerName: Bob RGBA", bob.Until("playerName: Bob"));
        Assert.Contains("playerName: Alice RGBA(1.000, 0.800, 0.800, 0.800)\nplayerName: Bob\n", alice.Until("playButton: button"));
        Assert.DoesNotContain("playButton", bob.Screen);

        // A taken name and a full room leave Carol in the lobby.
        carol.Until("roomName: Duel");
        carol.Do("set roomInput Duel");
        carol.Do("click OnClickCreate");
        carol.Do("click OnClickItem");
        Thread.Sleep(200);
        Assert.DoesNotContain("playerName", carol.Do("wait 0.1"));

        Assert.StartsWith("== OnlineGame", alice.Do("click OnClickPlayButton"));
        bob.Until("== OnlineGame");
        // Starting the duel moves only the two room members.
        Assert.StartsWith("== Lobby", carol.Screen);
    }

    [Fact]
    public void DuelScoresStrikesAndEndsWithAWinner()
    {
        var (alice, bob) = Duel(Relay.Start(0));
        // One second in, the manager shows 2 rather than a letter.
        Assert.Contains("OnlineGameManager: 2\n", alice.Do("wait 1"));
        alice.Do("wait 2");
        bob.Do("wait 3");
        alice.Do("key " + alice.Shown());
        // A right letter moves the shared bar to width 10, blue on the hitter's screen and red on
        // the other's. Bob's hit then brings it back to 0.
        Assert.Contains("barImage: fill 1.00 width 10 RGBA(0.000, 0.000, 1.000, 1.000)", alice.Do("wait 0.02"));
        Assert.Contains("barImage: fill 1.00 width 10 RGBA(1.000, 0.000, 0.000, 1.000)", bob.Until("width 10 "));
        bob.Do("key " + bob.Shown());
        alice.Until("barImage: fill 1.00 width 0 ");

        // The event round: 10 net hits earn a strike.
        Assert.Contains("IventText: Click faster for strikes!\n", alice.Do("wait 21"));
        for (int i = 0; i < 10; i++)
            alice.Do("key " + alice.Shown());
        // Within this round the shown letter is one of W, A, S or D.
        Assert.Matches("OnlineGameManager: [WASD]\n", alice.Screen);
        Assert.Contains("StrikeCountText: 1\n", alice.Do("wait 8"));
        var screen = alice.Do("key Space");
        // Space spends the strike, showing a new bar at 0.99 and dropping the count to 0.
        Assert.Contains("СDBar: fill 0.99 ", screen);
        Assert.Contains("StrikeCountText: 0\n", screen);

        // Bob is stunned for 2 s: his keys do nothing.
        Thread.Sleep(200);
        // The pause and short wait let Alice's strike reach Bob before his key is tried.
        bob.Do("wait 0.02");
        string stunned = bob.Shown();
        bob.Do("key " + stunned);
        Assert.Equal(stunned, bob.Shown());
        // After 3 s that bar is gone. Once Bob has waited 2 s more, his right letter counts again
        // and moves the bar from 200 to 190.
        Assert.DoesNotContain("СDBar", alice.Do("wait 3"));
        Assert.Contains("barImage: fill 1.00 width 200 ", alice.Screen);
        bob.Do("wait 2");
        bob.Do("key " + bob.Shown());
        alice.Until("barImage: fill 1.00 width 190 ");

        // Alice keeps hitting, at most 40 times, until her screen shows a winner.
        for (int i = 0; i < 40 && !alice.Screen.Contains("Winner"); i++)
        {
            alice.Do("key " + alice.Shown());
            alice.Do("wait 0.02");
        }
        foreach (var end in new[] { alice.Screen, bob.Until("WinnerText") })
        {
            Assert.Contains("quitButton: button\nWinnerText: Winner: Alice\nRestartButton: button\n", end);
            Assert.DoesNotContain("OnlineGameManager:", end);
            Assert.DoesNotContain("StrikeCountText", end);
        }
    }

    [Fact]
    public void RestartNeedsBothPlayersThenStartsAgainFromZero()
    {
        var (alice, bob) = Duel(Relay.Start(0));
        alice.Do("wait 3");
        alice.Do("key " + alice.Shown());
        // One request only shows 1/2 on both screens. Bob's second request restarts at once, with
        // the manager back at 3 and Alice's bar at width 0.
        Assert.Contains("restartText: Restart? 1/2\n", alice.Do("click RestartGame"));
        bob.Until("restartText: Restart? 1/2\n");
        var screen = bob.Do("click RestartGame");
        Assert.Contains("OnlineGameManager: 3\n", screen);
        Assert.DoesNotContain("restartText", screen);
        Assert.Contains("barImage: fill 1.00 width 0 ", alice.Until("OnlineGameManager: 3\n"));
    }

    [Fact]
    public void LeavingSendsTheOtherPlayerBackToTheLobby()
    {
        // Binding port 0 and stopping at once yields a free port with no relay behind it, yet the
        // players still duel there.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var (alice, bob) = Duel(port);
        Assert.StartsWith("== MainMenu", bob.Do("click QuitandDisconnect"));
        alice.Until("== Lobby");
        // Without a connection the online game scene cannot be entered, so Bob lands on the main
        // menu.
        Assert.StartsWith("== MainMenu", bob.Do("scene OnlineGame"));

        // Alice's process holds the relay: when it ends, Bob's link drops.
        bob.Connect("Bob");
        Play(alice, bob);
        alice.Dispose();
        bob.Until("== Lobby");
    }
}
