// One test for each thing the game does, each driven through the host's commands as a player types them.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test calls Play.Start, sets its saved values with PlayerPrefs after that, and drives the
/// game with the text commands of Play.Run; Play.Show gives an object's state as text, so
/// assertions match substrings such as interactable=True.
/// </summary>
public class GameTests
{
    /// <summary>
    /// LevelBeat 2 should open level buttons up to 3 and keep 4 locked. Level 1 has only a stored
    /// ratio (0.7) and level 2 only SP counts (1 of 10); the expected vessel sprites show that both
    /// sources are read, and level 3, with nothing saved, shows none.
    /// </summary>
    [Fact]
    public void LevelListLabelsLocksAndRatesTheLevels()
    {
        Play.Start();
        PlayerPrefs.SetInt("LevelBeat", 2);
        PlayerPrefs.SetFloat("Level1Ratio", 0.7f);
        PlayerPrefs.SetInt("Level2SP", 1);
        PlayerPrefs.SetInt("Level2TotalSPs", 10);
        var log = Play.Run("load LevelList");

        Assert.Contains("2 (x36)", log);
        Assert.Contains("text=\"3\"", Play.Show("Label#3"));
        Assert.Contains("interactable=True", Play.Show("3"));
        Assert.Contains("interactable=False", Play.Show("4"));
        // Names with a space go in quotes, as in the command strings.
        Assert.Contains("sprite=FullVessel", Play.Show("\"1 SP2\""));
        Assert.Contains("sprite=HalfVessel", Play.Show("\"1 SP3\""));
        Assert.Contains("sprite=HalfVessel", Play.Show("\"2 SP1\""));
        Assert.Contains("sprite=NoVessel", Play.Show("\"2 SP2\""));
        Assert.Contains("sprite=NoVessel", Play.Show("\"3 SP1\""));
    }

    /// <summary>
    /// The first drag moves 200 pixels to the right on the start screen and must carry the camera
    /// off its resting x, which the BackToStart step at the end expects at or below -615 again.
    /// </summary>
    [Fact]
    public void LevelListScrollsByTouchBackToStartAndToTheNextLevel()
    {
        Play.Start();
        Play.Run("touch Began 100 800", "touch Moved 300 800");
        Assert.True(Play.X("Main Camera") > -615);

        PlayerPrefs.SetInt("LevelBeat", 5);
        Play.Run("load LevelList", "click NextLevel");
        Assert.Equal(2800, Play.X("Main Camera"));
        // A touch that starts on a level button does not scroll.
        Play.Run("touch Began 960 540", "touch Moved 1500 540");
        Assert.Equal(2800, Play.X("Main Camera"));
        // The 4-second wait gives the camera time to travel back before its position is read.
        Play.Run("click BackToStart", "wait 4");
        Assert.True(Play.X("Main Camera") <= -615);
    }

    /// <summary>
    /// LevelBeat 1 unlocks level 2; choosing it only fills the WhatLevel text, and the scene
    /// changes on Play, whose log names the loaded scene.
    /// </summary>
    [Fact]
    public void ChoosingALevelPlaysItAndBackReturns()
    {
        Play.Start();
        PlayerPrefs.SetInt("LevelBeat", 1);
        Play.Run("load LevelList", "click 2");
        Assert.Contains("text=\"Level 2\"", Play.Show("WhatLevel"));

        Assert.Contains("Level2", Play.Run("click Play"));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Play.Run("click Back");
        Assert.Equal("LevelList", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Which song starts is read from the game rather than fixed; after 26 seconds in another scene
    /// the other one must be playing, and exactly one active Music object shows the load left no
    /// second copy.
    /// </summary>
    [Fact]
    public void MusicPlaysTwoSongsInTurnAcrossScenes()
    {
        Play.Start();
        string first = Play.Show("Music").Contains("clip=Song1") ? "Song1" : "Song2";
        Play.Run("load Level1", "wait 26");
        Assert.Contains(first == "Song1" ? "clip=Song2 playing" : "clip=Song1 playing", Play.Show("Music"));
        Assert.Single(Engine.FindActive("Music"));
    }

    /// <summary>
    /// Holding Right for 0.1 s gives x speed 4; after release the speed is back to 0, so the jump
    /// from the ground shows only its 8.40 upward. Spawning a vessel moves the selection indicator
    /// under the clone and swaps the jump button for the vessel buttons.
    /// </summary>
    [Fact]
    public void PlayerMovesJumpsAndTheSelectionFollowsTheVessel()
    {
        Play.Start();
        Play.Run("load Level1", "press Right", "wait 0.1");
        Assert.Contains("vel=(4.00, 0.00)", Play.Show("Player"));
        Play.Run("release Right", "hit Player Ground", "press PlayerJump");
        Assert.Contains("vel=(0.00, 8.40)", Play.Show("Player"));
        Assert.Contains("active", Play.Show("SelectIndicator"));

        Play.Run("release PlayerJump", "click Spawn");
        Assert.Equal("Vessel(Clone)", Engine.FindActive("SelectIndicator").Single().transform.parent.name);
        Assert.Contains(": active", Play.Show("VesselButtons"));
        Assert.Contains("inactive", Play.Show("PlayerJump"));
    }
}

public class LevelTests
{
    /// <summary>
    /// Puts the same count into each of the four stocks: extra vessels and the three platform
    /// kinds.
    /// </summary>
    static void Stock(int each)
    {
        foreach (var key in new[] { "ExtraVesselToUse", "MovingPlatformToUse", "SplitPlatformToUse", "TrampolinePlatformToUse" })
            PlayerPrefs.SetInt(key, each);
    }

    /// <summary>
    /// Normal has no stock key, so only the other four kinds draw on the single unit that Stock(1)
    /// gives each, and every one of those stocks must end at 0.
    /// </summary>
    [Fact]
    public void VesselsOfEachKindArePaidFromTheLevelAndTheStock()
    {
        Play.Start();
        Stock(1);
        Play.Run("load Level1");
        string[] kinds = { "Normal", "Moving", "Sliced", "Trampoline", "Extra" };
        foreach (var kind in kinds)
            Play.Run("click " + kind, "click Spawn", "hit Vessel(Clone) Lost", "wait 0.3");

        Assert.Contains("platformsInScene=6", Play.Show("Portal"));
        Assert.Equal(0, PlayerPrefs.GetInt("MovingPlatformToUse"));
        Assert.Equal(0, PlayerPrefs.GetInt("SplitPlatformToUse"));
        Assert.Equal(0, PlayerPrefs.GetInt("TrampolinePlatformToUse"));
        Assert.Equal(0, PlayerPrefs.GetInt("ExtraVesselToUse"));
    }

    [Fact]
    public void VesselsBecomeEachKindOfPlatform()
    {
        Play.Start();
        Stock(1);
        // A vessel that walks off the ground cannot jump in the air; the press waits for the landing.
        Play.Run("load Level1", "click Spawn", "hit Vessel(Clone) Ground", "leave Vessel(Clone) Ground", "press Jump");
        Assert.Contains("vel=(0.00, 0.00)", Play.Show("Vessel(Clone)"));
        Play.Run("hit Vessel(Clone) Ground");
        Assert.Contains("vel=(0.00, 8.40)", Play.Show("Vessel(Clone)"));
        Play.Run("release Jump", "press Right", "wait 0.1", "release Right");
        Assert.Contains("vel=(4.00, 8.40)", Play.Show("Vessel(Clone)"));
        Play.Run("click Sacrifice");
        Assert.Contains("kinematic sprite=NormalPlatform", Play.Show("Vessel(Clone)"));
        // Sacrifice on a normal vessel shows one slash guide; after 2 s the slash creator must be
        // gone.
        Assert.Single(Engine.FindActive("SlashGuide(Clone)"));
        Play.Run("wait 2");
        Assert.Empty(Engine.FindActive("SlashCreator"));

        Play.Run("click Moving", "click Spawn", "click Sacrifice", "click SideRight", "wait 1");
        Assert.True(Play.X("Vessel(Clone)#2") > -8);
        Assert.Contains("sprite=MovingPlatform", Play.Show("Vessel(Clone)#2"));

        Play.Run("click Sliced", "click Spawn", "click Sacrifice");
        // Index 2 of FindActive is the third clone, the one Show calls #3; the sliced platform
        // must carry two box colliders.
        Assert.Equal(2, Engine.FindActive("Vessel(Clone)")[2].GetComponents<BoxCollider2D>().Length);
        Assert.Contains("sprite=SlicedPlatform", Play.Show("Vessel(Clone)#3"));

        // Once the fourth vessel is a trampoline, a contact from the Player must set its
        // TrampolineHit state and send the Player straight up at 10.
        Play.Run("click Trampoline", "click Spawn", "click Sacrifice", "wait 1", "hit Player Vessel(Clone)#4");
        Assert.Contains("state=TrampolineHit", Play.Show("Vessel(Clone)#4"));
        Assert.Contains("vel=(0.00, 10.00)", Play.Show("Player"));
    }

    [Fact]
    public void LostZoneTakesLivesThenTheLevelAndALostVesselHandsControlBack()
    {
        Play.Start();
        Play.Run("load Level1", "click Spawn", "hit Vessel(Clone) Lost", "wait 0.2");
        Assert.Empty(Engine.FindActive("Vessel(Clone)"));
        Assert.Contains(": active", Play.Show("PlayerJump"));

        // Each Lost hit resets the Player to (-8, -2) at rest and takes one life from 3; the
        // fourth hit must leave health at 0 rather than below, stop movement and play LostLevel,
        // and 1.1 s later the lives and movement return.
        Play.Run("press Right", "wait 0.1", "release Right", "hit Player Lost");
        Assert.Contains("pos=(-8.00, -2.00) vel=(0.00, 0.00)", Play.Show("Player"));
        Assert.Contains("health=2 noMovement=False", Play.Show("Portal"));
        Play.Run("hit Player Lost", "hit Player Lost", "hit Player Lost");
        Assert.Contains("health=0 noMovement=True", Play.Show("Portal"));
        Assert.Contains("clip=LostLevel", Play.Show("Player"));
        Play.Run("wait 1.1");
        Assert.Contains("health=3 noMovement=False", Play.Show("Portal"));
    }

    /// <summary>
    /// Half a second is enough for the moving floor to pass x 4 and for the rotator to report a
    /// rotation. Taking key 2 removes the key and its blocker, the teleporter puts the Player at x
    /// 20 with the far end's particles, and the checkpoint shows its stars.
    /// </summary>
    [Fact]
    public void LevelPiecesMoveRotateOpenTeleportAndFlag()
    {
        Play.Start();
        Play.Run("load Level1", "wait 0.5");
        Assert.True(Play.X("Moving Floor") > 4);
        Assert.Contains("rot=", Play.Show("Rotator"));

        Play.Run("hit Player \"Key 2\"");
        Assert.Empty(Engine.FindActive("Key 2"));
        Assert.Empty(Engine.FindActive("KeyBlocker 2"));

        Play.Run("hit Player Teleporter");
        Assert.Equal(20, Play.X("Player"));
        Assert.Single(Engine.FindActive("Teleporter 2 Particles"));

        Play.Run("hit Player \"CheckPoint Flag\"");
        Assert.Single(Engine.FindActive("Flag Stars"));
    }
}

public class WinTests
{
    [Fact]
    public void BeatingALevelSavesProgressAndTheWinScreenCountsTheSavedVessels()
    {
        Play.Start();
        // With one vessel spent as a platform, 9 of the level's 10 are expected saved, which
        // Level3SP stores and the ratio later shows as 9 / 10 = 0.9.
        Play.Run("load Level3", "click Spawn", "click Sacrifice", "hit Player Win");
        Assert.Contains("inactive", Play.Show("ContainerOfMainPanel"));
        Assert.Contains("text=\"10\"", Play.Show("TotalSps"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelBeat"));
        Assert.Equal(9, PlayerPrefs.GetInt("Level3SP"));

        Play.Run("wait 1");
        Assert.Contains("pos=(0.00, -50.00)", Play.Show("SavedVessel(Clone)"));
        // Two arrivals at PortalEnd fill two tenths of the bar of 10, giving 0.2.
        Play.Run("hit SavedVessel(Clone) PortalEnd", "hit SavedVessel(Clone) PortalEnd");
        Assert.Contains("text=\"3\"", Play.Show("NumberOfSpsLeft"));
        Assert.Contains("fill=0.2", Play.Show("BarImage"));

        Assert.Contains("Skip", Play.Run("touch Began 10 10"));
        Assert.Contains("text=\"9\"", Play.Show("NumberOfSpsLeft"));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Level3Ratio"));
        Assert.Contains("sprite=FullVessel", Play.Show("SP3"));
        Assert.Contains(": active", Play.Show("Okay"));
        // The skip credits only the seven not yet counted: nine saved credit nine, short of the bar of 10.
        Assert.Contains("fill=0.9", Play.Show("BarImage"));
        Assert.Contains("inactive", Play.Show("ChestPanel"));
        Assert.Equal(9, PlayerPrefs.GetInt("PlayerChestReward"));
        // The walk-in stops with the skip: no more arrivals count.
        Play.Run("wait 3");
        Assert.Null(GameObject.Find("SavedVessel(Clone)"));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Level3Ratio"));

        // Beating a lower level keeps the higher LevelBeat; the list then unlocks the next and rates the beaten one.
        // The bar keeps its nine: the first of ten saved fills it and opens the chest.
        Play.Run("load Level2", "hit Player Win", "touch Began 10 10");
        Assert.Contains(": active", Play.Show("ChestPanel"));
        Assert.Equal(25, PlayerPrefs.GetInt("NextChestReward"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelBeat"));
        // Okay returns to the list, where LevelBeat 3 opens buttons up to 4 and level 3 shows its
        // full rating.
        Play.Run("click Okay");
        Assert.Contains("interactable=True", Play.Show("4"));
        Assert.Contains("interactable=False", Play.Show("5"));
        Assert.Contains("sprite=FullVessel", Play.Show("\"3 SP3\""));
    }

    [Fact]
    public void ARewardChestAddsARandomRewardStopsAndCloses()
    {
        Play.Start();
        // A stored PlayerChestReward of 9 means the first vessel saved in Level 1 fills the bar,
        // so the chest is there to open.
        PlayerPrefs.SetInt("PlayerChestReward", 9);
        Play.Run("load Level1", "hit Player Win", "touch Began 10 10", "click Chest");
        Assert.Contains("state=ChestOpen", Play.Show("Chest"));
        // Its first draw is 99 of 0 to 99: the top reward can be won.
        Random.InitState(12);
        // The chest gets 1.6 s before Reward is clicked; this first click draws and shows the
        // reward, and the second click closes the panel.
        Play.Run("wait 1.6", "click Reward", "wait 0.1");
        Assert.Contains("text=\"3 Of Each Platform\"", Play.Show("RewardText"));

        Assert.DoesNotContain("text=\"\"", Play.Show("RewardText"));
        Assert.Contains(": active", Play.Show("Stars"));
        Assert.True(PlayerPrefs.GetInt("ExtraVesselToUse") + PlayerPrefs.GetInt("MovingPlatformToUse") +
                    PlayerPrefs.GetInt("SplitPlatformToUse") + PlayerPrefs.GetInt("TrampolinePlatformToUse") > 0);
        Play.Run("click Reward");
        Assert.Contains("inactive", Play.Show("ChestPanel"));
    }

    /// <summary>
    /// Okay after a level short of the last returns to the list and sets StartOrNot to 1; after
    /// Level36 it opens the Win scene instead.
    /// </summary>
    [Fact]
    public void OkayGoesBackToTheListOrToTheWinSceneAfterTheLastLevel()
    {
        Play.Start();
        Play.Run("load Level7", "hit Player Win", "touch Began 10 10", "click Okay");
        Assert.Equal("LevelList", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("StartOrNot"));

        Play.Run("load Level36", "hit Player Win", "touch Began 10 10", "click Okay");
        Assert.Equal("Win", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The Win scene's Levels button stays locked at LevelBeat 35 and opens at 36, where its label
    /// reads Levels and a click loads the list.
    /// </summary>
    [Fact]
    public void WinSceneButtonUnlocksOnlyAfterAllLevels()
    {
        Play.Start();
        PlayerPrefs.SetInt("LevelBeat", 35);
        Play.Run("load Win");
        Assert.Contains("interactable=False", Play.Show("Levels"));
        PlayerPrefs.SetInt("LevelBeat", 36);
        Play.Run("load Win");
        Assert.Contains("text=\"Levels\"", Play.Show("Label"));
        Assert.Contains("interactable=True", Play.Show("Levels"));
        Play.Run("click Levels");
        Assert.Equal("LevelList", SceneManager.GetActiveScene().name);
    }
}
