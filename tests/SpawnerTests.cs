// The portal's rules: what a spawn costs and when it is refused.
using UnityEngine;
using Xunit;

public class SpawnerTests
{
    [Fact]
    public void ASpawnWithNothingToPayIsRefused()
    {
        Play.Start();
        Play.Run("load Level1");
        // After a new start every stock key is 0, so no paid kind can spawn and the portal's count
        // stays at 10.
        foreach (var kind in new[] { "Moving", "Sliced", "Trampoline", "Extra" })
            Play.Run("click " + kind, "click Spawn");
        Assert.Empty(Engine.FindActive("Vessel(Clone)"));
        Assert.Contains("platformsInScene=10", Play.Show("Portal"));

        // Setting the portal's count to zero makes even the Normal kind refuse to spawn, and it
        // reports that no vessels are left.
        Host.Find("Portal").GetComponent<SpawnerScript>().platformsInScene = 0;
        Assert.Contains("No vessels left in this level", Play.Run("click Normal", "click Spawn"));
        Assert.Empty(Engine.FindActive("Vessel(Clone)"));
    }

    [Fact]
    public void OnlyTheSelectedPlayerCanSpawn()
    {
        Play.Start();
        // Only the first Spawn works. The second one spawns nothing, so one vessel exists and the
        // count drops from 10 to 9.
        Play.Run("load Level1", "click Spawn", "click Spawn");
        Assert.Single(Engine.FindActive("Vessel(Clone)"));
        Assert.Contains("platformsInScene=9", Play.Show("Portal"));
    }
}
