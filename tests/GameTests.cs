/*
 * Drives scene 0 through the example host, checking the status line, saved level and component
 * fields against numbers set by the fixed 0.02 s frame. Each test boots from a cleared save, then
 * runs frames, holds Space or presses panel buttons; the scene, coroutines and save file are
 * static and shared, so each relies on Boot to replace what the last left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//One class, so the tests that share the scene's static state run one at a time
public class GameTests
{
    //Boots scene 0 from a fresh save, or from a saved level
    static GameManager Boot(int savedLevel = 0)
    {
        // File.Delete ignores a missing file, so every test starts from an empty save.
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

    static int SavedLevel => PlayerPrefs.GetInt("key_Level", 0);
    static bool Moving => Program.player.GetComponent<Animator>().GetBool("isMoving");
    static bool[] Active(GameManager gm) => gm.levelHolders.Select(h => h.gameObject.activeSelf).ToArray();

    [Fact]
    public void StartShowsIntroOnFreshSaveElseSavedLevel()
    {
        var gm = Boot();
        Shows(0, false, "state=Intro panel=IntroPanel");
        Assert.False(gm.gamePanel.activeSelf || gm.gameOverPanel.activeSelf || gm.gameFinishedPanel.activeSelf);
        Boot(2);
        Shows(0, false, "state=Level2 panel=GamePanel");
    }

    [Fact]
    public void FinishingIntroStartsLevel1OnlyFromIntro()
    {
        var gm = Boot();
        Program.Press("FinishedIntro");
        Shows(0, false, "state=Level1 panel=GamePanel");
        Assert.Equal(new[] { true, false, false }, Active(gm));
        Assert.Equal(1, SavedLevel);
        gm.FinishedIntro();
        Shows(0, false, "state=Level1");
        Assert.Equal(1, SavedLevel);
    }

    [Fact]
    public void PlayerPatrolsBetweenLimitsOnlyInLevel()
    {
        Boot();
        Shows(20, false, "x=0.00");
        Program.Press("FinishedIntro");
        // Press ran one frame, so 50 frames at 0.1 reach x = 5; 50 more reach 10, then 50 return
        // to 5: the patrol turns at 10.
        Shows(49, false, "x=5.00");
        Assert.True(Moving);
        Shows(50, false, "x=10.00");
        Shows(50, false, "x=5.00");
    }

    [Fact]
    public void HoldingSpaceHitsHouseUntilItCollapses()
    {
        var gm = Boot(1);
        var home = gm.GetCurrentHome();
        // Ten Space frames take the home bar to 0.90 while the player stays put at 0.10.
        Shows(10, true, "x=0.10", "home=0.90");
        Assert.False(Moving);
        // After 100 frames in all the home reaches 0, the level is finished and level 2 is saved.
        Shows(90, true, "state=GameFinished panel=GameFinishedPanel");
        Assert.False(home.healthBar.gameObject.activeSelf);
        Assert.Equal(2, SavedLevel);
        var wall = home.GetComponentsInChildren<Rigidbody>()[0];
        Program.Run(10, false);
        // Ten frames after the collapse the first wall has dropped below its starting height of 1.
        Assert.True(wall.transform.position.y < 1);

        gm.GameFinished();
        Assert.Equal(2, SavedLevel);
        //Health stopped at 0: a negative hit then shows only itself
        home.TakeDamage(50);
        home.TakeDamage(-10);
        Shows(0, false, "home=0.10");
    }

    [Fact]
    public void NextLevelActivatesNextHouseAndIntroAfterLast()
    {
        Boot(2);
        // Each 100 Space frames finish a level; after the last, NextLevel goes back to the intro.
        Program.Run(100, true);
        Program.Press("NextLevel");
        Shows(0, false, "state=Level3");
        Assert.Equal(new[] { false, false, true }, Active(GameManager.Instance));
        Program.Run(100, true);
        Program.Press("NextLevel");
        Shows(0, false, "state=Intro panel=IntroPanel");
    }

    [Fact]
    public void ShooterHitsPlayerUntilGameOverThenRetry()
    {
        var gm = Boot(1);
        Shows(49, false, "bullets=1");
        Shows(1, false, "bullets=2");
        var bodies = GameObject.scene.Where(o => o.layer == 9 && o.activeInHierarchy).Select(b => b.GetComponent<Rigidbody>()).ToArray();
        // The bullets head opposite ways in x, the newer still near the start point's z of -2.
        Assert.True(bodies[0].velocity.x < 0 && bodies[1].velocity.x > 0);
        Assert.Equal(-2, bodies[1].transform.position.z, 0.1);

        Shows(1400, false, "state=GameOver panel=GameOverPanel", "health=0.00");
        gm.gameOverPanel.SetActive(false);
        // Calling GameOver again with the panel hidden must leave it hidden.
        gm.GameOver();
        Assert.False(gm.gameOverPanel.activeSelf);
        gm.gameOverPanel.SetActive(true);
        Program.Press("RloadLevel");
        Shows(0, false, "state=Level1 panel=GamePanel", "health=1.00 home=1.00");
    }

    [Fact]
    public void OnlyLayer9BodyHurtsPlayer()
    {
        Boot();
        // At the origin, where the player is, without gravity, so it stays in range.
        var rock = new GameObject("Rock");
        rock.AddComponent<Rigidbody>().useGravity = false;
        Shows(1, false, "health=1.00");
        // Only on layer 9 does the same body cost 0.1 health and get destroyed.
        rock.layer = 9;
        Shows(1, false, "health=0.90");
        Assert.False(rock);
        // Health 0.9 on the red-to-green gradient gives green 0.9.
        Assert.Equal(0.9f, Program.player.GetComponent<Health>().healthBarImage.color.g, 0.001);
    }

    [Fact]
    public void BackgroundCoversWideAndTallScreens()
    {
        Boot();
        // Both sizes are the 4:3 sprite times the larger of width/4 and height/3: 1920x1080 gives
        // 480, so 1920x1440; 1080x1920 gives 640, so 2560x1920.
        Shows(0, false, "background=1920x1440");
        Screen.width = 1080;
        Screen.height = 1920;
        Shows(1, false, "background=2560x1920");
    }

    [Fact]
    public void Home2CollapsesAfter500Damage()
    {
        var gm = Boot(1);
        var home = Program.New("Home2").AddComponent<Home2>();
        // Borrows level 1's bar and house; 100 damage takes 0.2 off the bar, so 500 empties it.
        home.healthBar = gm.GetCurrentHome().healthBar;
        home.hd = gm.GetCurrentHome().hd;
        Program.Run(1, false);
        home.TakeDamage(100);
        Assert.Equal(0.8f, home.healthBar.value, 0.001);
        home.TakeDamage(400);
        Assert.False(home.healthBar.gameObject.activeSelf || home.hd.GetComponentsInChildren<Rigidbody>()[0].isKinematic);
        Assert.Equal(GameState.GameFinished, gm.gameState);
    }

    [Fact]
    public void PlayerHealthLogsDamage()
    {
        Boot();
        var health = new GameObject("PlayerHealth").AddComponent<PlayerHealth>();
        Program.Run(1, false);
        var stdout = Console.Out;
        var log = new StringWriter();
        // Debug.Log writes to Console, so swapping in a StringWriter captures the log; stdout is
        // put back before asserting.
        Console.SetOut(log);
        health.TakeDamage(30);
        Console.SetOut(stdout);
        Assert.Equal("Player took 30 damage. Current health: 70", log.ToString().Trim());
    }
}
