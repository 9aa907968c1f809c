using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh, with the scripts' static state as at a program start, and plays it
/// with the commands a player types.
/// </summary>
public static class Play {

    public static string Start() {
        foreach (string field in new[] { "MusicOption", "SoundOption" }) {
            typeof(Menu).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 50);
        }
        typeof(Menu).GetField("MusicType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        typeof(Menu).GetField("endGame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Localizations.SetCurrLanguage(1);
        Time.timeScale = 1f;
        Engine.quit = false;
        Input.mousePosition = new Vector3();
        return Program.Start();
    }

    // Starts a game and waits for its first three balls.
    public static string Game() {
        Start();
        return Run("click 300 980", "wait 1");
    }

    public static string Run(params string[] commands) {
        string output = string.Empty;
        foreach (string command in commands) {
            output = Program.Run(command);
        }
        return output;
    }

    // The report's line that starts with the label, without the label.
    public static string Line(string output, string label) {
        return Regex.Match(output, "^" + label + ":(.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
    }

    public static int Count(string text, string part) {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    public static Matrix Board() {
        return GameObject.Find("Board").GetComponent<Matrix>();
    }

    // The screen point of cell row r, column c.
    public static string Cell(int r, int c) {
        return (560 + 100 * c) + " " + (940 - 100 * r);
    }

    public static List<int[]> Cells(bool occupied) {
        List<int[]> cells = new List<int[]>();
        for (int r = 0; r < 9; r++) {
            for (int c = 0; c < 9; c++) {
                if (Board().GetCell(r, c).GetStateCell() == occupied) {
                    cells.Add(new[] { r, c });
                }
            }
        }
        return cells;
    }

    // A row whose cells from column 0 to 4 are all free.
    public static int FreeRow() {
        for (int r = 0; ; r++) {
            if (Board().FindFreeCellInRow(r) == 0 && Cells(true).TrueForAll(cell => cell[0] != r || cell[1] > 4)) {
                return r;
            }
        }
    }

    // Places a live ball on a free cell, as Balls.CreateObj does, without its line check, under a
    // colour that no spawned ball has; returns its name.
    public static string Put(int r, int c) {
        Assert.False(Board().GetCell(r, c).GetStateCell());
        Balls balls = GameObject.Find("Balls").GetComponent<Balls>();
        GameObject ball = (GameObject)UnityEngine.Object.Instantiate(balls.Objects[0]);
        ball.name = "ballPut" + r + c;
        ball.transform.parent = balls.transform;
        ball.transform.position = new Vector3(c, 0.5f, -r);
        Board().GetCell(r, c).SetDataCell(ball.name, "white", true);
        return ball.name;
    }
}
