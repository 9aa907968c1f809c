/*
 * Plays the menus through Play: the main menu's hover textures and ball show, the options screen's
 * language and volume controls, quitting, and the in-game pause menu. Clicks are in pixels from
 * the bottom left. On the main menu the buttons sit at x 300, with Play, Options and Exit at y
 * 980, 800 and 620; the game's pause button is at (160, 1025).
 */
using UnityEngine;
using Xunit;

public class MenuTests {

    /// <summary>
    /// At the start the screen shows the three passive button textures and the labels; hovering at
    /// y 800 makes only the centre texture active. One cycle of the ball show follows. Ten balls
    /// flash in within 2.5 s while the camera moves and the light reaches 0.70. Then comes silence
    /// while the light falls to zero, ten fireworks as the balls go, and a new flash in the next
    /// cycle.
    /// </summary>
    [Fact]
    public void TheMainMenuHighlightsItsButtonsAndCyclesTenBallsUnderAnOrbitingCamera() {
        string output = Play.Start();
        Assert.Equal("texButtonPassiveUp, texButtonPassiveCenter, texButtonPassiveDown, \"Play\", \"Options\", \"Exit\"", Play.Line(output, "screen"));
        Assert.Equal("menu 0.50", Play.Line(output, "music"));
        output = Play.Run("move 300 800");
        Assert.StartsWith("texButtonPassiveUp, texButtonActiveCenter, texButtonPassiveDown", Play.Line(output, "screen"));
        string camera = Play.Line(output, "camera");
        string sounds = Play.Line(output, "sounds");
        output = Play.Run("wait 1");
        Assert.Equal("0.70", Play.Line(output, "light"));
        sounds += Play.Line(output, "sounds");
        output = Play.Run("wait 1.5");
        Assert.Equal(10, Play.Count(sounds + Play.Line(output, "sounds"), "flash 0.50"));
        Assert.Equal(10, Play.Cells(true).Count);
        Assert.NotEqual(camera, Play.Line(output, "camera"));
        output = Play.Run("wait 3");
        Assert.Equal("", Play.Line(output, "sounds"));
        Assert.EndsWith("0.00", Play.Line(output, "light"));
        output = Play.Run("wait 2.5");
        Assert.Equal(10, Play.Count(Play.Line(output, "sounds"), "firework"));
        Assert.Empty(Play.Cells(true));
        output = Play.Run("wait 4");
        Assert.Contains("flash", Play.Line(output, "sounds"));
    }

    [Fact]
    public void OptionsCycleTheLanguageBothWaysAndSetClampedVolumes() {
        Play.Start();
        string output = Play.Run("click 300 800");
        Assert.Contains("\"English\", \"Music : 50%\", \"Sound : 50%\", texButtonPassiveDown, \"Back\"", output);
        // Clicks at x 1547 and at x 480 on row 970 each switch the language, and the test expects
        // every click to flip between English and Russian.
        output = Play.Run("click 1547 970");
        Assert.Contains("\"Русский\", \"Музыка : 50%\", \"Звук : 50%\", texButtonPassiveDown, \"Назад\"", output);
        Assert.Contains("\"English\"", Play.Run("click 1547 970"));
        Assert.Contains("\"Русский\"", Play.Run("click 480 970"));
        Assert.Contains("\"English\"", Play.Run("click 480 970"));
        // One click at x 1650 raises music to 100%, and one at x 769 lowers it to 0%; the music
        // source's volume follows both. Sound goes to 100% on row 620, and the flash at 1.00
        // confirms it on the main menu after Back at y 440.
        output = Play.Run("click 1650 800");
        Assert.Contains("\"Music : 100%\"", output);
        Assert.Equal("menu 1.00", Play.Line(output, "music"));
        output = Play.Run("click 769 800");
        Assert.Contains("\"Music : 0%\"", output);
        Assert.Equal("menu 0.00", Play.Line(output, "music"));
        Assert.Contains("\"Sound : 100%\"", Play.Run("click 1650 620"));
        Assert.Contains("\"Play\"", Play.Run("click 300 440"));
        Assert.Contains("flash 1.00", Play.Run("wait 1"));

        // From the game's pause menu, Options also offers Main menu and Back. The click at y 260
        // returns to a screen with Restart, and Main menu at y 440 reaches the title with the time
        // scale back at 1.
        Play.Run("click 300 980", "wait 1", "click 160 1025");
        output = Play.Run("click 300 800");
        Assert.Contains("\"Sound : 100%\", texButtonPassiveCenter, texButtonPassiveDown, \"Main menu\", \"Back\"", output);
        Assert.Contains("\"Restart\"", Play.Run("click 300 260"));
        output = Play.Run("click 300 800", "click 300 440", "wait 0.1");
        Assert.Contains("\"Play\"", output);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ExitOrEscapeOnTheMainMenuQuits() {
        // Play.Start resets Engine.quit, so the second half starts afresh. In the game, the first
        // Escape loads the main menu at the end of its frame and does not quit; the next Escape,
        // on the main menu, does.
        Play.Start();
        Assert.Contains("the program quit", Play.Run("click 300 620"));
        Play.Start();
        Assert.DoesNotContain("the program quit", Play.Run("click 300 980", "key Escape"));
        Assert.Contains("the program quit", Play.Run("key Escape"));
    }

    [Fact]
    public void PauseStopsTimeUntilBackAndOffersRestartAndMainMenu() {
        Play.Game();
        int[] ball = Play.Cells(true)[0], cell = Play.Cells(false)[0];
        // Engine.Frame multiplies each frame's time by Time.timeScale, so an unchanged ball count
        // after two paused seconds shows game time stopped. Back lets the spawn reach six balls,
        // Restart gives three, and Main menu brings back time scale 1 and the menu music.
        Play.Run("click " + Play.Cell(ball[0], ball[1]), "click " + Play.Cell(cell[0], cell[1]));
        string output = Play.Run("click 160 1025");
        Assert.Contains("\"Back\", \"Options\", \"Restart\", \"Main menu\"", output);
        int balls = Play.Cells(true).Count;
        Play.Run("wait 2");
        Assert.Equal(balls, Play.Cells(true).Count);
        Assert.Contains("\"Menu\"", Play.Run("click 300 980", "wait 1"));
        Assert.Equal(6, Play.Cells(true).Count);
        Play.Run("click 160 1025", "click 300 620", "wait 1");
        Assert.Equal(3, Play.Cells(true).Count);
        Assert.Equal(1f, Time.timeScale);
        output = Play.Run("click 160 1025", "click 300 440", "wait 0.1");
        Assert.Contains("\"Play\"", output);
        Assert.Equal("menu 0.50", Play.Line(output, "music"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeInTheGameOrThePauseMenuReturnsToTheMainMenu() {
        Play.Game();
        // Escape works both during play and in the pause menu. The time-scale check, and a flash
        // within 0.5 s, show the menu's animation runs again after leaving a paused game.
        Assert.Contains("\"Play\"", Play.Run("key Escape"));
        Play.Run("click 300 980", "wait 1", "click 160 1025");
        Assert.Contains("\"Play\"", Play.Run("key Escape", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("flash", Play.Run("wait 0.5"));
    }
}
