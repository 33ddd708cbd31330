// The tutorial: its 23 steps from the first move to the chest, the buttons it opens at each step,
// and the checkpoints that release the player.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Reads the tutorial's step counter, which every test checks after its commands.
    /// </summary>
    static int Step() => Host.Find("Tutorial").GetComponent<TutorialScript>().tutorialCounter;

    [Fact]
    public void TheTutorialRunsFromTheFirstMoveToItsChestOfThreeOfEach()
    {
        Play.Start();
        // The player's move and jump triggers each move the tutorial on, and the highlighter then
        // points at the portal.
        Play.Run("load Tutorial", "enter PlayerTutorial PlayerMoved", "enter PlayerTutorial PlayerJumped");
        Assert.Contains("state=Portal", Play.Show("Highlighter"));
        // A vessel that walks off the ground cannot jump in the air.
        Play.Run("click Spawn", "hit TutorialVessel(Clone) Ground", "enter TutorialVessel(Clone) VesselMoved", "leave TutorialVessel(Clone) Ground", "press Jump");
        Assert.Contains("vel=(0.00, 0.00)", Play.Show("TutorialVessel(Clone)"));
        // The jump trigger and the first sacrifice together bring the tutorial to step 6.
        Play.Run("release Jump", "enter TutorialVessel(Clone) VesselJumped", "click Sacrifice");
        Assert.Equal(6, Step());
        // Each platform kind takes its own spawn, sacrifice and checkpoint. The Extra round ends
        // at step 10, the Moving round at step 15.
        Play.Run("click Extra", "click Spawn", "click Sacrifice", "hit PlayerTutorial Flag");
        Assert.Equal(10, Step());
        Play.Run("click Moving", "click Spawn", "click Sacrifice", "click SideLeft", "hit PlayerTutorial \"Flag (1)\"");
        Assert.Equal(15, Step());
        Play.Run("click Sliced", "click Spawn", "click Sacrifice", "hit PlayerTutorial \"Flag (2)\"");
        // The Trampoline round has no flag. The short wait lets the tutorial reach step 22 and
        // clear the highlighter.
        Play.Run("click Trampoline", "click Spawn", "click Sacrifice", "wait 0.02");
        Assert.Equal(22, Step());
        Assert.Contains("state=None", Play.Show("Highlighter"));

        // The last flag shows the win screen and hides both the main panel and the chest panel.
        Play.Run("hit PlayerTutorial \"Flag (3)\"");
        Assert.Contains(": active", Play.Show("WinScreen"));
        Assert.Contains("inactive", Play.Show("ContainerOfMainPanel"));
        Assert.Contains("inactive", Play.Show("ChestPanel"));
        Play.Run("hit EndVessel PortalEnd");
        Assert.Contains(": active", Play.Show("Okay"));
        // Two clicks open the chest. The wait lets the reward text update before the stock is
        // read.
        Play.Run("click Chest", "click Chest", "click Reward", "wait 0.1");
        Assert.Contains("text=\"3 Of Each Platform\"", Play.Show("RewardText"));
        foreach (var key in new[] { "ExtraVesselToUse", "MovingPlatformToUse", "SplitPlatformToUse", "TrampolinePlatformToUse" })
            Assert.Equal(3, PlayerPrefs.GetInt(key));
        // Okay leaves the tutorial and goes back to LevelList.
        Play.Run("click Reward", "click Okay");
        Assert.Equal("LevelList", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void JumpAndSacrificeAreOpenOnlyAtTheirSteps()
    {
        Play.Start();
        Play.Run("load Tutorial", "click Spawn");
        var tutorial = Host.Find("Tutorial").GetComponent<TutorialScript>();
        var jump = Host.Find("Jump").GetComponent<Button>();
        var sacrifice = Host.Find("Sacrifice").GetComponent<Button>();
        // The counter is set directly and each 0.02 wait lets the tutorial update the buttons.
        // Jump opens only at step 4, Sacrifice only at steps 5, 8, 12, 17 and 21.
        for (int step = 0; step <= 22; step++)
        {
            tutorial.tutorialCounter = step;
            Play.Run("wait 0.02");
            Assert.Equal(step == 4, jump.interactable);
            Assert.Equal(step == 5 || step == 8 || step == 12 || step == 17 || step == 21, sacrifice.interactable);
        }
        // The loop ends at step 22, so Sacrifice is closed and the click is refused.
        Assert.Contains("Sacrifice is not interactable", Play.Run("click Sacrifice")[0]);
    }

    [Fact]
    public void ACheckpointReleasesTheFrozenPlayerAndMovesOnOneStep()
    {
        Play.Start();
        Play.Run("load Tutorial");
        // Step 14 is the one just before the Flag (1) checkpoint.
        Host.Find("Tutorial").GetComponent<TutorialScript>().tutorialCounter = 14;
        Play.Run("hit PlayerTutorial \"Flag (1)\"");
        Assert.Equal(15, Step());
        Assert.Contains("state=Fade", Play.Show("Tutorial"));
        // Hitting the checkpoint unfreezes the player, so it is no longer kinematic, and the
        // tutorial starts its fade.
        Assert.DoesNotContain("kinematic", Play.Show("PlayerTutorial"));
    }

    [Fact]
    public void ALostTutorialVesselStepsBackToItsSpawn()
    {
        Play.Start();
        // A vessel that hits Lost is sent back after the 0.2 second wait, and the tutorial returns
        // to step 2 so that the next Spawn moves it to 3.
        Play.Run("load Tutorial", "enter PlayerTutorial PlayerMoved", "enter PlayerTutorial PlayerJumped", "click Spawn",
            "enter TutorialVessel(Clone) VesselMoved", "hit TutorialVessel(Clone) Lost", "wait 0.2");
        Assert.Equal(2, Step());
        Play.Run("click Spawn");
        Assert.Equal(3, Step());
    }
}
