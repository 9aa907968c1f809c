/*
 * Tests phrase lookup, sound volumes and the end-game screens through the Play harness. It drives
 * the game and reads the sounds, music and text that Play.Run reports.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TextAndSoundTests {

    [Fact]
    public void PhrasesFollowTheLanguageAndMarkUnknownIdsAndAMissingFile() {
        Play.Start();
        Assert.Equal("Play", Localizations.GetPhrase("play"));
        // Language index 2 switches phrases to Russian.
        Localizations.SetCurrLanguage(2);
        Assert.Equal("Играть", Localizations.GetPhrase("play"));
        Assert.Equal("phrase don't found", Localizations.GetPhrase("score"));
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localizations", "Localizations.xml");
        // The file is renamed so loading fails, and the finally block always restores it for later
        // tests.
        File.Move(file, file + ".off");
        try {
            Assert.Contains("\"file don't load\", \"file don't load\", \"file don't load\"", Play.Start());
        } finally {
            File.Move(file + ".off", file);
        }
    }

    [Fact]
    public void MusicLoopsAndEffectsPlayAtTheSoundVolumeFallingOffWithDistance() {
        Play.Start();
        // Menu music is still reported at 0.50 after 31 seconds.
        Assert.Contains("menu 0.50", Play.Line(Play.Run("wait 31"), "sounds"));
        SoundMaster.Play2D("win", "SoundWin", 0.5f, 0f);
        Vector3 camera = GameObject.Find("MenuCamera").transform.position;
        // With range 100, offsets of 25, 50 and 100 are expected at 0.38, 0.25 and silent, against
        // 0.25 for the 2D sound.
        SoundMaster.Play3D(100f, camera + new Vector3(0, 0, 25), "cellClick", "Near", 0f);
        SoundMaster.Play3D(100f, camera + new Vector3(0, 50, 0), "lose", "Far", 0f);
        SoundMaster.Play3D(100f, camera + new Vector3(100, 0, 0), "ballClick", "TooFar", 0f);
        string sounds = Play.Line(Play.Run("wait 0"), "sounds");
        Assert.Contains("win 0.25", sounds);
        Assert.Contains("cellClick 0.38", sounds);
        Assert.Contains("lose 0.25", sounds);
        Assert.DoesNotContain("ballClick", sounds);
    }

    [Fact]
    public void EndGameShowsTheWinScreenOrWaitsTheGivenTime() {
        Play.Game();
        GameObject.Find("UserInterface").GetComponent<Menu>().EndGame(true);
        string output = Play.Run("wait 0.1");
        Assert.Contains("\"Restart\", \"Main menu\", \"You win!\"", output);
        Assert.Contains("win 0.50", output);
        Assert.Equal("none", Play.Line(output, "music"));
        Assert.Contains("\"Play\"", Play.Run("click 300 800"));
        Play.Run("click 300 980", "wait 1");
        // The lose text must be absent at 0.5 s and shown by 1.1 s, after the one-second delay.
        GameObject.Find("UserInterface").GetComponent<Menu>().EndGame(false, 1f);
        Assert.DoesNotContain("You lose", Play.Run("wait 0.5"));
        Assert.Contains("You lose", Play.Run("wait 0.6"));
    }
}
