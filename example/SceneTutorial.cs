// The Tutorial scene: the player and the portal with the tutorial's vessel, the silhouettes that show
// each step, the trigger zones, four checkpoints, the end screen and its chest.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Tutorial()
    {
        Camera(5);
        // This canvas is named CanvasButton, not Canvas.
        var canvas = Canvas("CanvasButton");
        Obj("Tutorial", null, typeof(TutorialScript), typeof(Animator));
        Obj("Highlighter", null, typeof(HighlighterScript), typeof(Animator));
        Obj("Selector", null, typeof(SelectionScript));
        var portal = Obj("Portal", null, -8, -2, typeof(SpawnerScript));
        var spawner = portal.GetComponent<SpawnerScript>();
        // Same portal values as the levels: 10 platforms and health 3.
        spawner.platformsInScene = 10;
        spawner.health = 3;
        // The tutorial vessel prefab uses VesselTutorialScript.
        spawner.vessel = Vessel("TutorialVessel", typeof(VesselTutorialScript), portal);
        var player = Player("PlayerTutorial", typeof(MovementTutorialScript));
        var controls = Controls(canvas, player, spawner);
        BackButton(controls);
        // These lookups must come after Controls, because GameObject.Find only sees active objects
        // that already exist.
        var movement = player.GetComponent<MovementTutorialScript>();
        movement.rightMove = GameObject.Find("Right").GetComponent<Button>();
        movement.leftMove = GameObject.Find("Left").GetComponent<Button>();
        movement.jumpP = GameObject.Find("PlayerJump").GetComponent<Button>();
        movement.jump = GameObject.Find("Jump").GetComponent<Button>();
        movement.sacrifice = GameObject.Find("Sacrifice").GetComponent<Button>();
        movement.portal = GameObject.Find("Spawn").GetComponent<Button>();

        // Six silhouettes start at (0, 3), each with an indicator child and a sprite named after
        // itself.
        foreach (var name in new[] { "PlayerSilhouette", "VesselSilhouette", "EVesselSilhouette", "MVesselSilhouette", "SVesselSilhouette", "TVesselSilhouette" })
        {
            var silhouette = Obj(name, null, 0, 3, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(SilhouetteMovementScript));
            Obj(name + " Indicator", silhouette);
            silhouette.GetComponent<SpriteRenderer>().sprite = Art(name);
            var script = silhouette.GetComponent<SilhouetteMovementScript>();
            script.normalSacrifice = Art("NormalPlatform");
            script.movingSacrifice = Art("MovingPlatform");
            script.slicedSacrifice = Art("SlicedPlatform");
            script.trampolineSacrifice = Art("TrampolinePlatform");
            script.particleEffect = Particles("LandingDust");
        }

        // Four plain 1 by 2 zones sit two units apart, from x = -3 to x = 3, with no tag or
        // script.
        Box(Obj("PlayerMoved", null, -3, -2), 1, 2);
        Box(Obj("PlayerJumped", null, -1, -2), 1, 2);
        Box(Obj("VesselMoved", null, 1, -2), 1, 2);
        Box(Obj("VesselJumped", null, 3, -2), 1, 2);
        Box(Tagged("Platform", Obj("Ground", null, 0, -3)), 60, 1);
        Box(Tagged("Lost", Obj("Lost", null, 0, -8)), 80, 1);
        // The Blocker is a 0.5 by 3 collider at x = 7.
        Box(Obj("Blocker", null, 7, -2), 0.5f, 3);

        var win = UI("WinScreen", canvas);
        // The end vessel's levelScript is set further down, once the last checkpoint exists.
        var endVessel = UI("EndVessel", win, typeof(Rigidbody2D), typeof(VesselEndMovementTutorialScript));
        Tagged("PortalEnd", UI("PortalEnd", win, typeof(BoxCollider2D)));
        ChestPanel(win, typeof(RandomizeChestTutorialScript));
        // Okay gets its listener only in the loop below, on the last checkpoint.
        var okay = Press("Okay", win, null);

        string[] checkPoints = { "CheckPoint", "CheckPoint (1)", "CheckPoint (2)", "CheckPoint (3)" };
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // Checkpoints sit at x = 10, 20, 30 and 40. Their flags are named Flag, Flag (1), Flag
            // (2) and Flag (3), each tagged Win.
            var checkPoint = Obj(checkPoints[i], null, 10 + 10 * i, -2);
            Box(Tagged("Win", Obj(i == 0 ? "Flag" : "Flag (" + i + ")", checkPoint)), 1, 2);
            // Only the last checkpoint, at x = 40, gets BeatTutorial and TutorialBeatenScript, and
            // Okay's click calls that checkpoint's LevelList.
            if (i == 3)
            {
                var beat = checkPoint.AddComponent<BeatTutorial>();
                endVessel.GetComponent<VesselEndMovementTutorialScript>().levelScript = checkPoint.AddComponent<TutorialBeatenScript>();
                okay.onClick.AddListener(beat.LevelList);
            }
        }
    }
}
