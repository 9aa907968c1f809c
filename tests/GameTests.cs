using Xunit;

public class GameTests {

    [Fact]
    public void PlayStartsAGameWithThreeBalls() {
        Play.Start();
        string screen = Play.Run("click 300 980");
        Assert.Contains("\"Menu\"", screen);
        screen = Play.Run("wait 1");
        Assert.Contains("music: game 0.50", screen);
        int balls = 0;
        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 9; j++) {
                balls += Play.Board().GetCell(i, j).GetStateCell() ? 1 : 0;
            }
        }
        Assert.Equal(3, balls);
    }
}
