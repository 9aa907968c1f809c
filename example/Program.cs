/*
 * Turns typed commands into engine frames and a text report. Start registers the scene builders
 * and runs the single frame that builds scene 0, so it must come before any Run. Run sets the
 * Input fields and advances Engine.Frame in 20 ms steps. It also captures whatever the scripts
 * print meanwhile, then appends Report, which reads the engine's drawn and started lists and looks
 * up named scene objects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the scenes from typed commands, one a line, at 50 frames a second, and after each command
/// prints what a player would see and hear.
/// </summary>
public static class Program {

    public static void Main() {
        Console.Write(Start());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            Console.Write(Run(line));
        }
    }

    public static string Start() {
        Scenes.Register();
        // LoadLevel only marks the level as pending; "wait 0" rounds to 0 frames, Math.Max raises
        // that to 1, and that one frame builds the menu.
        Application.LoadLevel(0);
        return Run("wait 0");
    }

    public static string Run(string command) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Capturing the console puts Debug.Log lines, logged script exceptions and the board dump
        // into the returned text; finally restores the real console even when parsing a command
        // throws.
        Console.SetOut(output);
        try {
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : string.Empty) {
                case "move":
                    Mouse(words);
                    Frame();
                    break;
                case "click":
                    Mouse(words);
                    // The button is held for one frame and released in the next, so button-down
                    // falls in the first frame and button-up in the second; a click costs 0.04 s
                    // of game time.
                    Input.held = true;
                    Frame();
                    Input.held = false;
                    Frame();
                    break;
                case "key":
                    // Frame resets keyPressed to None at its end, so the key counts for exactly
                    // one frame; an unknown key name makes Enum.Parse throw.
                    Input.keyPressed = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    Frame();
                    break;
                case "wait":
                    // Seconds times 50, rounded: wait 0.7 gives 35 frames and wait 1.5 gives 75.
                    for (int i = Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 50)); i > 0; i--) {
                        Frame();
                    }
                    break;
                case "board":
                    GameObject.Find("Board").GetComponent<Matrix>().ShowMatrix();
                    break;
                default:
                    Console.WriteLine("commands: move X Y, click X Y, key Escape, wait S, board");
                    break;
            }
        } finally {
            Console.SetOut(console);
        }
        return output + Report();
    }

    private static void Mouse(string[] words) {
        Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
    }

    private static void Frame() {
        // Once the program has quit, further commands run no frames and only report.
        if (!Engine.quit) {
            Engine.Frame(0.02f);
        }
    }

    private static string Report() {
        StringBuilder report = new StringBuilder();
        report.AppendLine("screen: " + string.Join(", ", Engine.drawn));
        report.AppendLine("sounds: " + string.Join(", ", Engine.started));
        // Clearing the list here keeps the sounds line to the clips started by this command alone.
        Engine.started.Clear();
        GameObject music = GameObject.Find("MainAudioShot");
        report.AppendLine("music: " + (music ? music.GetComponent<AudioSource>().clip.name + " " + music.GetComponent<AudioSource>().volume.ToString("0.00") : "none"));
        report.AppendLine("light: " + GameObject.Find("DirectionalLight").GetComponent<Light>().intensity.ToString("0.00"));
        StringBuilder highlights = new StringBuilder();
        StringBuilder cameras = new StringBuilder();
        foreach (GameObject g in Engine.live) {
            if (g.GetComponent<Projector>() && g.GetComponent<Projector>().enabled) {
                highlights.Append(" " + g.name + " " + g.transform.position);
            }
            if (g.GetComponent<Camera>()) {
                cameras.Append(" " + g.name + " " + g.transform.position);
            }
        }
        report.AppendLine("highlights:" + highlights);
        report.AppendLine("camera:" + cameras);
        if (Engine.quit) {
            report.AppendLine("the program quit");
        }
        return report.ToString();
    }
}
