/*
 * Drives the example player offline, one fresh process per test, through its menu, settings,
 * sample and game scenes. It checks both the printed screens and the prefs file that each process
 * is given. Persistence is checked by seeding that file, reading it after a click or after Quit,
 * and handing it to a second process.
 */
using System.IO;
using Xunit;

public class OfflineTests
{
    [Fact]
    public void MainMenuOpensEnterNameAndResetsTheSavedBestWhenThePlayerEnds()
    {
        var prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "score=7");
        using var player = new ConsolePlayer(prefs: prefs);
        Assert.StartsWith("== EnterName", player.Do("click ToEnterName"));
        player.Do("scene MainMenu");
        player.Do("click ResetScore");
        // ResetScore leaves the file alone until the process quits, and then 0 is written. Trim
        // ignores surrounding line breaks.
        Assert.Equal("score=7", File.ReadAllText(prefs).Trim());
        player.Quit();
        Assert.Equal("score=0", File.ReadAllText(prefs).Trim());
    }

    [Fact]
    public void SettingsSliderIsShownSavedAndReadByALaterRun()
    {
        using (var player = new ConsolePlayer())
        {
            Assert.Contains("TimeValue: 1.50\n", player.Do("scene Settings"));
            Assert.Contains("TimeValue: 2.50\n", player.Do("set timeSlider 2.5"));
            Assert.StartsWith("== MainMenu", player.Do("click SettingsQuit"));
            player.Quit();
            // The new process reads the prefs that the first one wrote on quitting, so the slider
            // comes back at 2.5.
            using var later = new ConsolePlayer(prefs: player.Prefs);
            Assert.Contains("timeSlider: 2.5\nTimeValue: 2.50\n", later.Do("scene Settings"));
        }
    }

    [Fact]
    public void DropdownSampleAsksForTheChoiceThenShowsBothValues()
    {
        using var player = new ConsolePlayer();
        player.Do("scene DropdownSample");
        Assert.Contains("text: Error: Please make a selection\n", player.Do("click OnButtonClick"));
        player.Do("set dropdownWithoutPlaceholder 1");
        // One choice is not enough: the values print only once both dropdowns are set.
        Assert.Contains("text: Error: Please make a selection\n", player.Do("click OnButtonClick"));
        player.Do("set dropdownWithPlaceholder 2");
        Assert.Contains("text: Selected values:\n1 - 2\n", player.Do("click OnButtonClick"));
    }

    [Fact]
    public void InputValidatorsKeepDigitsAndFormatPhoneNumbers()
    {
        using var player = new ConsolePlayer();
        player.Do("scene InputValidators");
        Assert.Contains("digitInput: 42\n", player.Do("set digitInput 4a2"));
        // The expected texts show each set adding to the digits already there. 5551 formats as
        // (555) 1, adding 234567 makes ten digits, and a further 89 changes nothing.
        Assert.Contains("phoneInput: (555) 1\n", player.Do("set phoneInput 5x551"));
        Assert.Contains("phoneInput: (555) 123-4567\n", player.Do("set phoneInput 234567"));
        Assert.Contains("phoneInput: (555) 123-4567\n", player.Do("set phoneInput 89"));
    }

    [Fact]
    public void OneRunScoresLettersUntilTheTimeBarRunsOut()
    {
        using var player = new ConsolePlayer();
        var screen = player.Do("scene Game");
        Assert.Contains("scoreLabel: Score: 0\n", screen);
        Assert.Contains("timerBar: fill 0.99 ", screen);
        Assert.Contains("timerBar: fill 0.32 ", player.Do("wait 1"));
        screen = player.Do("key " + player.Shown("GameEngine"));
        Assert.Contains("scoreLabel: Score: 1\n", screen);
        Assert.Contains("timerBar: fill 0.99 ", screen);
        // A, or B when A is shown, is always a wrong letter, which resets the score.
        Assert.Contains("scoreLabel: Score: 0\n", player.Do("key " + (player.Shown("GameEngine") == "A" ? "B" : "A")));
        Assert.Contains("timerBar: fill 0.97 ", player.Screen);
        screen = player.Do("wait 2");
        Assert.DoesNotContain("GameEngine:", screen);
        Assert.Contains("timerBar: fill 0.00 ", screen);
        // Once the bar is empty, no letter is shown and a key changes nothing.
        Assert.Equal(screen, player.Do("key A"));

        player.Do("scene Settings");
        // A time setting of 3 keeps the next run going past the 2 s wait that ended the run at the
        // default setting.
        player.Do("set timeSlider 3");
        player.Do("scene Game");
        Assert.Contains("GameEngine: ", player.Do("wait 2"));
    }

    [Fact]
    public void SaveAndQuitKeepsTheBestScoreAndJustQuitSavesNothing()
    {
        var prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "score=1");
        using var player = new ConsolePlayer(prefs: prefs);
        // Plays a run with the given number of right letters, then leaves by the named button.
        void Run(int rightLetters, string quit)
        {
            player.Do("scene Game");
            for (int i = 0; i < rightLetters; i++)
                player.Do("key " + player.Shown("GameEngine"));
            Assert.StartsWith("== MainMenu", player.Do("click " + quit));
        }
        Run(2, "SaveScoreAndQuit");
        // SaveScoreAndQuit writes the file at once, unlike ResetScore, which waits for quit.
        Assert.Contains("score=2", File.ReadAllText(prefs));
        // A lower saved score and a higher one left by JustQuit both keep the best at 2.
        Run(1, "SaveScoreAndQuit");
        Run(3, "JustQuit");
        player.Quit();
        Assert.Contains("score=2", File.ReadAllText(prefs));
    }
}
