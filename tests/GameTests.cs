using System.IO;
using UnityEngine;
using Xunit;

//One class, so the tests that share the scene's static state run one at a time
public class GameTests
{
    //Boots scene 0 from a fresh save, or from a saved level
    static GameManager Boot(int savedLevel = 0)
    {
        File.Delete("PlayerPrefs.txt");
        if (savedLevel > 0)
        {
            PlayerPrefs.SetInt("key_Level", savedLevel);
        }
        Program.Boot();
        return GameManager.Instance;
    }

    //Runs n frames, then the status line holds each part
    static void Shows(int n, bool space, params string[] parts)
    {
        Program.Run(n, space);
        Assert.All(parts, p => Assert.Contains(p, Program.Status()));
    }

    [Fact]
    public void StartShowsIntroOnFreshSaveElseSavedLevel()
    {
        var gm = Boot();
        Shows(0, false, "state=Intro panel=IntroPanel");
        Assert.False(gm.gamePanel.activeSelf || gm.gameOverPanel.activeSelf || gm.gameFinishedPanel.activeSelf);
        Boot(2);
        Shows(0, false, "state=Level2 panel=GamePanel");
    }
}
