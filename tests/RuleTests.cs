/*
 * Tests the board's line rules on a 9 by 9 grid through the Play harness. Each test starts a game,
 * places white balls, advances time with Play.Run and reads its output for firework sounds and the
 * camera position. Each test also checks whether the balls' objects still exist. Whites finds room
 * for a pattern and then runs the same check a newly placed ball gets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests {

    // Puts white balls at the first origin from which every offset cell is free, the origin last,
    // and runs the line check that a placed ball gets; returns the balls' names.
    private static List<string> Whites(params int[][] offsets) {
        // r scans every cell row by row, with r / 9 as the row and r % 9 as the column, so r = 20
        // is row 2, column 2.
        for (int r = 0; r < 81; r++) {
            List<int[]> cells = new List<int[]>(Array.ConvertAll(offsets, o => new[] { r / 9 + o[0], r % 9 + o[1] }));
            cells.Add(new[] { r / 9, r % 9 });
            // An origin is used only if all pattern cells lie within 0 to 8 and are free, so balls
            // placed earlier are stepped around.
            if (cells.TrueForAll(p => p[0] >= 0 && p[0] < 9 && p[1] >= 0 && p[1] < 9 && !Play.Board().GetCell(p[0], p[1]).GetStateCell())) {
                List<string> names = cells.ConvertAll(p => Play.Put(p[0], p[1]));
                GameObject.Find("LevelManager").GetComponent<LevelManager>().CheckOnRemove(Play.Board().GetCell(r / 9, r % 9).GetNameCell(), "white");
                return names;
            }
        }
        // Reached only when no origin on the board fits the whole pattern.
        throw new InvalidOperationException("no free cells for the line");
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 0)]
    [InlineData(1, 1)]
    [InlineData(1, -1)]
    public void ALineGoesInEachDirectionFromBothSidesOfTheBall(int dr, int dc) {
        Play.Game();
        // The offsets -2d, -d, d and 2d make five balls in a row with the origin in the middle;
        // (1, -1) gives the other diagonal.
        List<string> names = Whites(new[] { -2 * dr, -2 * dc }, new[] { -dr, -dc }, new[] { dr, dc }, new[] { 2 * dr, 2 * dc });
        string output = Play.Run("wait 2");
        // Five balls go, so five fireworks are expected in the sounds line.
        Assert.Equal(5, Play.Count(Play.Line(output, "sounds"), "firework"));
        names.ForEach(name => Assert.Null(GameObject.Find(name)));
    }

    [Fact]
    public void ThreeStayWhileTwoDirectionsThroughOneBallGoTogether() {
        Play.Game();
        // The origin and two cells to its right make only three in a row, which is too short to be
        // removed.
        List<string> three = Whites(new[] { 0, 1 }, new[] { 0, 2 });
        Play.Run("wait 2");
        three.ForEach(name => Assert.NotNull(GameObject.Find(name)));

        // Three cells right and three below share the origin, giving two lines of four that cross
        // in one ball, seven balls in all.
        List<string> cross = Whites(new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 3 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 3, 0 });
        Assert.DoesNotContain("12.00", Play.Line(Play.Run("wait 0.1"), "camera"));
        Play.Run("wait 3");
        cross.ForEach(name => Assert.Null(GameObject.Find(name)));
    }

    [Fact]
    public void ALineMadeByANewBallIsRemoved() {
        Play.Game();
        Balls balls = GameObject.Find("Balls").GetComponent<Balls>();
        balls.Objects = balls.Objects.GetRange(0, 1);
        balls.types = new List<string> { "white" };
        int r = Play.FreeRow();
        List<string> names = new List<string> { Play.Put(r, 1), Play.Put(r, 2), Play.Put(r, 3) };
        // Walls fill every listed cell except (r, 0), so the generated ball can only land there
        // and complete (r, 0) to (r, 3).
        foreach (int[] cell in Play.Cells(false)) {
            if (cell[0] != r || cell[1] != 0) {
                Play.Board().GetCell(cell[0], cell[1]).SetDataCell("wall", "wall", true);
            }
        }
        // Once the camera timer has run out, a line of four starts the orbit too.
        Play.Run("wait 20");
        // One generated white ball is expected to appear as ball4.
        balls.SetStepCountGenerate(1);
        names.Add("ball4");
        Assert.DoesNotContain("12.00", Play.Line(Play.Run("wait 0.2"), "camera"));
        string output = Play.Run("wait 2");
        Assert.Equal(4, Play.Count(Play.Line(output, "sounds"), "firework"));
        // After the orbit the camera rests at (4, 12, -4).
        Assert.Equal("Camera (4.00, 12.00, -4.00)", Play.Line(output, "camera"));
        names.ForEach(name => Assert.Null(GameObject.Find(name)));
    }

    [Fact]
    public void AnUnknownCellIsOccupiedAndARowGivesItsFirstFreeCell() {
        Play.Game();
        // A name that matches no cell gives indexes -1, -1 and counts as occupied.
        Assert.Equal(new List<int> { -1, -1 }, Play.Board().GetIndexesCell("poly082"));
        Assert.True(Play.Board().GetStateCellByName("poly082"));
        int r = Play.FreeRow();
        Play.Put(r, 0);
        Play.Put(r, 1);
        // With columns 0 and 1 taken, the first free one is 2; once the rest are walled, the row
        // reports -1.
        Assert.Equal(2, Play.Board().FindFreeCellInRow(r));
        for (int c = 2; c < 9; c++) {
            Play.Board().GetCell(r, c).SetDataCell("wall", "wall", true);
        }
        Assert.Equal(-1, Play.Board().FindFreeCellInRow(r));
    }
}
