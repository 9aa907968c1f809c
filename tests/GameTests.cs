/*
 * Plays whole games through Play, which restarts the example, types commands and parses report
 * lines. The tests check starting a game, selecting and moving balls, clearing a line of five,
 * losing on a full board, and the board dump. They read the board through Matrix cells and turn
 * cells into screen points with Play.Cell. Highlight and camera lines are compared as Vector3
 * text, so cell (r, c) appears as (c, y, -r).
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {

    /// <summary>
    /// The Play button sits at pixel (300, 980), GUI row 100 from the top. The in-game "Menu"
    /// label, and no menu clip among the sounds, show that the game scene has replaced the menu.
    /// One second later game music plays at half volume, and three balls have landed, each with a
    /// flash.
    /// </summary>
    [Fact]
    public void PlayStartsAGameWithThreeBallsAndGameMusic() {
        Play.Start();
        string output = Play.Run("click 300 980");
        Assert.Contains("\"Menu\"", output);
        Assert.DoesNotContain("menu", Play.Line(output, "sounds"));
        output = Play.Run("wait 1");
        Assert.Equal("game 0.50", Play.Line(output, "music"));
        Assert.Equal(3, Play.Count(Play.Line(output, "sounds"), "flash"));
        Assert.Equal(3, Play.Cells(true).Count);
    }

    [Fact]
    public void AClickSelectsDeselectsAndSwitchesTheBall() {
        Play.Game();
        int[] first = Play.Cells(true)[0], second = Play.Cells(true)[1];
        // Selecting a ball plays ballClick at the default 50% and puts the green projector above
        // it at height 5. A second click on the same ball clears the highlight, and a third
        // reselects it, so the click on another ball can show the highlight moving.
        string output = Play.Run("click " + Play.Cell(first[0], first[1]));
        Assert.Equal("ballClick 0.50", Play.Line(output, "sounds"));
        Assert.Equal("GreenProjector " + new Vector3(first[1], 5, -first[0]), Play.Line(output, "highlights"));
        Assert.Equal("", Play.Line(Play.Run("click " + Play.Cell(first[0], first[1])), "highlights"));
        Play.Run("click " + Play.Cell(first[0], first[1]));
        output = Play.Run("click " + Play.Cell(second[0], second[1]));
        Assert.Equal("GreenProjector " + new Vector3(second[1], 5, -second[0]), Play.Line(output, "highlights"));
    }

    [Fact]
    public void AMoveCarriesTheBallLocksInputAndBringsThreeBalls() {
        Play.Game();
        int[] ball = Play.Cells(true)[0], cell = Play.Cells(false)[0];
        Cell from = Play.Board().GetCell(ball[0], ball[1]);
        string name = from.GetNameContent(), colour = from.GetTypeContent();
        // With a ball selected, hovering over a free cell puts the red projector there. Clicking
        // the cell moves the ball's name and colour to it, leaves the old cell as unknown, and
        // sets the ball object at height 0.5.
        Play.Run("click " + Play.Cell(ball[0], ball[1]));
        string output = Play.Run("move " + Play.Cell(cell[0], cell[1]));
        Assert.Contains("RedProjector " + new Vector3(cell[1], 5, -cell[0]), Play.Line(output, "highlights"));
        // Hovering over another ball keeps the last free cell's highlight.
        int[] other = Play.Cells(true)[1];
        output = Play.Run("move " + Play.Cell(other[0], other[1]));
        Assert.Contains("RedProjector " + new Vector3(cell[1], 5, -cell[0]), Play.Line(output, "highlights"));
        output = Play.Run("click " + Play.Cell(cell[0], cell[1]));
        Assert.Equal("cellClick 0.50", Play.Line(output, "sounds"));
        Assert.Equal("", Play.Line(output, "highlights"));
        Assert.Equal(name + " " + colour, Play.Board().GetCell(cell[0], cell[1]).GetNameContent() + " " + Play.Board().GetCell(cell[0], cell[1]).GetTypeContent());
        Assert.Equal("unknown unknown", from.GetNameContent() + " " + from.GetTypeContent());
        Assert.Equal(new Vector3(cell[1], 0.5f, -cell[0]).ToString(), GameObject.Find(name).transform.position.ToString());
        // Input stays locked until the three new balls are placed.
        Assert.DoesNotContain("ballClick", Play.Run("click " + Play.Cell(cell[0], cell[1])));
        // After one second, three new balls join the three already there, and clicks are taken
        // again.
        Play.Run("wait 1");
        Assert.Equal(6, Play.Cells(true).Count);
        output = Play.Run("click " + Play.Cell(cell[0], cell[1]));
        Assert.Equal("ballClick 0.50", Play.Line(output, "sounds"));
        Assert.Equal("GreenProjector " + new Vector3(cell[1], 5, -cell[0]), Play.Line(output, "highlights"));
    }

    [Fact]
    public void FiveInARowAreRemovedOnePerTickUnderTheCameraOrbit() {
        Play.Game();
        // The second orbit starts from the pivot that the first one turned.
        for (int round = 0; round < 2; round++) {
            // Four balls put in columns 0 to 3, plus a fifth moved into column 4, complete a row;
            // Put's colour white matches no spawned ball, so no spawned ball joins the line.
            int r = Play.FreeRow();
            string[] names = new string[5];
            for (int c = 0; c < 4; c++) {
                names[c] = Play.Put(r, c);
            }
            int[] from = Play.Cells(false).Find(cell => cell[0] != r);
            names[4] = Play.Put(from[0], from[1]);
            Play.Run("click " + Play.Cell(from[0], from[1]));
            string output = Play.Run("click " + Play.Cell(r, 4));
            // Right after the move the camera is away from its rest point. After 0.7 s only the
            // moved ball is gone, with one firework. After 1.5 s more the other four have followed
            // and the camera is back above the board.
            Assert.Contains("Camera (4.0", Play.Line(output, "camera"));
            Assert.DoesNotContain("12.00", Play.Line(output, "camera"));
            output = Play.Run("wait 0.7");
            Assert.NotNull(GameObject.Find(names[0]));
            Assert.Null(GameObject.Find(names[4]));
            Assert.Equal(1, Play.Count(Play.Line(output, "sounds"), "firework"));
            output = Play.Run("wait 1.5");
            Assert.Equal(4, Play.Count(Play.Line(output, "sounds"), "firework"));
            Assert.Equal("Camera (4.00, 12.00, -4.00)", Play.Line(output, "camera"));
            for (int c = 0; c < 5; c++) {
                Assert.NotEqual(names[c], Play.Board().GetCell(r, c).GetNameContent());
                Assert.Null(GameObject.Find(names[c]));
            }
        }
    }

    [Fact]
    public void AFullBoardLosesTheGame() {
        Play.Game();
        // Seed 1 fixes the test's own choices. Each move selects a random ball, clicks a random
        // free cell and waits 1.5 s. Run returns only the last command's report, so the loss must
        // show in the wait.
        System.Random random = new System.Random(1);
        string output = string.Empty;
        for (int move = 0; move < 200 && !output.Contains("You lose"); move++) {
            int[] ball = Play.Cells(true)[random.Next(Play.Cells(true).Count)];
            int[] cell = Play.Cells(false)[random.Next(Play.Cells(false).Count)];
            output = Play.Run("click " + Play.Cell(ball[0], ball[1]), "click " + Play.Cell(cell[0], cell[1]), "wait 1.5");
        }
        // On a loss the two buttons and the caption show, the lose clip plays and the music stops.
        // A further second brings no sounds and no new balls, and Restart at the Play button's
        // spot gives a fresh board of three.
        Assert.Contains("\"Restart\", \"Main menu\", \"You lose\"", output);
        Assert.Contains("lose 0.50", output);
        Assert.Equal("none", Play.Line(output, "music"));
        Assert.Equal(81, Play.Cells(true).Count);
        output = Play.Run("wait 1");
        Assert.Equal("", Play.Line(output, "sounds"));
        Assert.Equal(81, Play.Cells(true).Count);
        Play.Run("click 300 980", "wait 1");
        Assert.Equal(3, Play.Cells(true).Count);
    }

    [Fact]
    public void TheBoardDumpListsEachRowsBallsAndColours() {
        Play.Game();
        // Only the dump's row lines begin with " (". Each row shows nine (name colour) pairs, and
        // 78 = 81 - 3 free cells print as (unknown unknown).
        string[] rows = Array.FindAll(Play.Run("board").Split('\n'), line => line.StartsWith(" ("));
        Assert.Equal(9, rows.Length);
        Assert.All(rows, row => Assert.Equal(9, Play.Count(row, "(")));
        foreach (int[] ball in Play.Cells(true)) {
            Cell cell = Play.Board().GetCell(ball[0], ball[1]);
            Assert.Contains("(" + cell.GetNameContent() + " " + cell.GetTypeContent() + ")", rows[ball[0]]);
        }
        Assert.Equal(78, Play.Count(string.Join("", rows), "(unknown unknown)"));
    }
}
