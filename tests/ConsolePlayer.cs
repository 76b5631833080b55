using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>The console player of example/ in its own process, driven at its prompt as a user would.</summary>
sealed class ConsolePlayer : IDisposable
{
    readonly Process process;
    public readonly string Prefs;
    public string Screen { get; private set; }

    public ConsolePlayer(int port = 0, string prefs = null)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PLAYERPREFS"] = Prefs;
        start.Environment["PHOTON_SERVER"] = "localhost:" + port;
        process = Process.Start(start);
        Read();
    }

    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        return Read();
    }

    string Read()
    {
        var screen = new StringBuilder();
        for (int c; !screen.ToString().EndsWith("> ") && (c = process.StandardOutput.Read()) >= 0;)
            screen.Append((char)c);
        return Screen = screen.ToString();
    }

    /// <summary>Frames, as the other player's messages come in, until the screen shows the text.</summary>
    public string Until(string text)
    {
        for (int i = 0; i < 250 && !Screen.Contains(text); i++)
        {
            Thread.Sleep(20);
            Do("wait 0.02");
        }
        Assert.Contains(text, Screen);
        return Screen;
    }

    /// <summary>The letter that the owner's text shows.</summary>
    public string Shown(string owner = "OnlineGameManager") => Regex.Match(Screen, owner + ": ([A-Z])\n").Groups[1].Value;

    /// <summary>From the main menu to the lobby, connected under the name.</summary>
    public void Connect(string name)
    {
        Do("click ToEnterName");
        Do("set usernameInput " + name);
        Do("click OnClickConnect");
        Until("== Lobby");
    }

    public void Quit()
    {
        process.StandardInput.WriteLine("quit");
        process.WaitForExit();
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.Kill();
    }
}
