using System.Reflection;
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
        return Program.Start();
    }

    public static string Run(params string[] commands) {
        string output = string.Empty;
        foreach (string command in commands) {
            output = Program.Run(command);
        }
        return output;
    }

    public static Matrix Board() {
        return GameObject.Find("Board").GetComponent<Matrix>();
    }

    // The screen point of cell row r, column c.
    public static string Cell(int r, int c) {
        return (560 + 100 * c) + " " + (940 - 100 * r);
    }
}
