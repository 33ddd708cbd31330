// The level scenes Level1 to Level36 (one layout), and the pieces that the tutorial shares with them:
// the controls panel, the player, the vessel prefab and the reward chest.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Every level number shares this one layout; the view uses orthographic size 5.
    /// </summary>
    static void Level()
    {
        Camera(5);
        var canvas = Canvas("Canvas");
        var selector = Obj("Selector", null, typeof(SelectionScript));
        var portal = Obj("Portal", null, -8, -2, typeof(SpawnerScript));
        var player = Player("Player", typeof(MovementScript));
        // The portal's SpawnerScript is passed in so that the Spawn button can call its
        // SpawnVessel directly.
        var controls = Controls(canvas, player, portal.GetComponent<SpawnerScript>());
        // The Back button is made a child of the controls panel.
        BackButton(controls);

        var spawner = portal.GetComponent<SpawnerScript>();
        // The spawner is given its platform count and health here, and its vessel prefab on the
        // next line.
        spawner.platformsInScene = 10;
        spawner.health = 3;
        // The portal is handed to Vessel so that the prefab's script gets it as portalGameObject.
        spawner.vessel = Vessel("Vessel", typeof(VesselMovementScript), portal);

        // The ground, tagged Platform, is 40 units wide at y = -3, with the Lost band 60 units
        // wide at y = -8 below it.
        Box(Tagged("Platform", Obj("Ground", null, 0, -3)), 40, 1);
        Box(Tagged("Lost", Obj("Lost", null, 0, -8)), 60, 1);
        // The moving floor is also tagged Platform, so it counts the same way as the ground for
        // anything that checks the tag.
        Box(Tagged("Platform", Obj("Moving Floor", null, 4, 0, typeof(MovingFloorScript))), 3, 0.5f);
        Box(Obj("Rotator", null, 6, 2, typeof(RotationScript)), 2, 0.3f);
        Box(Obj("Key 2", null, 8, -2, typeof(Key2Script)), 0.5f, 0.5f);
        Box(Obj("KeyBlocker 2", null, 10, -1, typeof(KeyBlockerScript)), 0.5f, 3);
        var teleporters = Obj("Teleporters", null, typeof(TeleporterManagerScript));
        // Two teleporters, at x = 12 and x = 18, sit under one parent that carries the
        // TeleporterManagerScript.
        foreach (var (name, x) in new[] { ("Teleporter", 12f), ("Teleporter 2", 18f) })
        {
            // Box returns the collider, so .gameObject is needed to get back the object that the
            // particles child is added to.
            var teleporter = Box(Obj(name, teleporters, x, -2, typeof(TeleporterScript)), 1, 2).gameObject;
            // Each teleporter's particles child starts inactive.
            Obj(name + " Particles", teleporter, typeof(ParticleSystem)).SetActive(false);
        }
        // The checkpoint flag gets a 0.5 by 2 collider and its own audio source with the
        // one-second CheckPointSound clip.
        var flag = Box(Obj("CheckPoint Flag", null, 14, -2, typeof(OnHitCheckPointScript), typeof(AudioSource)), 0.5f, 2).gameObject;
        Audio(flag, Sound("CheckPointSound", 1));
        flag.GetComponent<OnHitCheckPointScript>().stars = Obj("Flag Stars", flag);
        // The flag's stars start hidden.
        flag.GetComponent<OnHitCheckPointScript>().stars.SetActive(false);

        // The end portal: touching Win beats the level; its parent shows the win screen.
        var endPortal = Obj("EndPortal", null, 20, -2, typeof(BeatLevel), typeof(LevelBeatenScript));
        // Win is a child of EndPortal, while BeatLevel and LevelBeatenScript sit on EndPortal
        // itself.
        Box(Tagged("Win", Obj("Win", endPortal)), 1, 2);
        var beaten = endPortal.GetComponent<LevelBeatenScript>();
        beaten.fullVessel = Art("FullVessel");
        beaten.halfVessel = Art("HalfVessel");
        beaten.noVessel = Art("NoVessel");

        var win = UI("WinScreen", canvas);
        var portalScene = UI("PortalScene", win);
        Label("NumberOfSpsLeft", UI("Sps Left", win));
        Label("TotalSps", win);
        var score = UI("ScoreLevel", win);
        // Adds the score images SP1, SP2 and SP3 under ScoreLevel, in that order.
        for (int s = 1; s <= 3; s++) UI("SP" + s, score, typeof(Image));
        Label("RewardEnding", win);
        Label("0", win);
        UI("BarImage", win, typeof(Image));
        var portalEnd = Tagged("PortalEnd", UI("PortalEnd", portalScene, typeof(SpawnLevelBeatScript), typeof(BoxCollider2D)));
        UI("PortalEnd Particles", portalEnd, typeof(ParticleSystem));
        // The saved vessel becomes a prefab, and it is given to the win screen's PortalEnd as its
        // Vessel.
        var saved = Engine.Prefab(Obj("SavedVessel", null, typeof(Rigidbody2D), typeof(VesselEndMovementScript)));
        portalEnd.GetComponent<SpawnLevelBeatScript>().Vessel = saved;
        // The level's chest reward uses RandomizeChestScript, which is the reward type that gets
        // the Tic and RewardHere sounds.
        ChestPanel(win, typeof(RandomizeChestScript));
        var okay = Press("Okay", win, null, typeof(OkayButtonScript), typeof(AudioSource));
        Audio(okay.gameObject, Sound("Click", 0.2f));
        // The Okay button's click also calls OkayButtonScript.OnPointerEnter.
        okay.onClick.AddListener(okay.GetComponent<OkayButtonScript>().OnPointerEnter);
    }

    /// <summary>
    /// Shared by the levels, the tutorial and the shop: a Back button whose click calls
    /// BackButtonScript.Back.
    /// </summary>
    static void BackButton(GameObject parent)
    {
        var back = Press("Back", parent, null, typeof(BackButtonScript));
        back.onClick.AddListener(back.GetComponent<BackButtonScript>().Back);
    }

    /// <summary>The player with its selection icon, sounds and button sprites.</summary>
    static GameObject Player(string name, Type script)
    {
        // The player starts at (-6, -2) with the given movement script, which is MovementScript in
        // the levels and MovementTutorialScript in the tutorial.
        var player = Obj(name, null, -6, -2, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), script);
        Obj("SelectIndicator", player);
        // Typed as dynamic so that the same assignments serve either script type; each field set
        // below must exist on that type, or the assignment fails when it runs.
        dynamic movement = player.GetComponent(script);
        movement.playerSounds = player.GetComponent<AudioSource>();
        movement.Jump = Sound("Jump", 0.3f);
        movement.Land = Sound("Land", 0.3f);
        movement.Death = Sound("Death", 0.5f);
        movement.LostLevel = Sound("LostLevel", 1);
        movement.notClicked = Art("ArrowsNotClicked");
        movement.rightClicked = Art("RightClicked");
        movement.leftClicked = Art("LeftClicked");
        movement.jumpClicked = Art("JumpClicked");
        movement.jNotClicked = Art("JumpNotClicked");
        movement.suicideClicked = Art("SacrificeClicked");
        movement.playerJumped = Art("PlayerJumped");
        movement.playerNotJumped = Art("PlayerNotJumped");
        movement.particleEffect = Particles("LandingDust");
        return player;
    }

    /// <summary>The panel of controls: arrows, the player's jump, the vessel's buttons, the portal button and the kind toggles.</summary>
    static GameObject Controls(GameObject canvas, GameObject player, SpawnerScript portal)
    {
        var panel = UI("ContainerOfMainPanel", canvas);
        UI("ButtonImage", panel, typeof(Image));
        // Each hold button sends one message to the player when pressed and another when released.
        // For example, pressing Right sends MoveRightDown and releasing it sends MoveRightUp.
        Hold("Right", panel, () => player.SendMessage("MoveRightDown"), () => player.SendMessage("MoveRightUp"));
        Hold("Left", panel, () => player.SendMessage("MoveLeftDown"), () => player.SendMessage("MoveLeftUp"));
        Hold("PlayerJump", panel, () => player.SendMessage("MoveUpPlayer"), () => player.SendMessage("MoveUpPlayerUp"));
        var vesselButtons = UI("VesselButtons", panel);
        UI("JumpImage", vesselButtons, typeof(Image));
        // The vessel Jump button also sends its messages to the player object, not to a vessel.
        Hold("Jump", vesselButtons, () => player.SendMessage("MoveUpDown"), () => player.SendMessage("MoveUpUp"));
        Press("Sacrifice", vesselButtons, () => player.SendMessage("SacrificedVessel"));
        Press("Spawn", panel, portal.SpawnVessel);
        var kinds = UI("Kinds", panel, typeof(ToggleGroup));
        var group = kinds.GetComponent<ToggleGroup>();
        string[] names = { "Normal", "Moving", "Sliced", "Trampoline", "Extra" };
        for (int k = 0; k < names.Length; k++)
        {
            // Copies k into a fresh variable, because a for loop shares its variable across
            // iterations: without the copy, every toggle would call ChooseVessel(5). With it,
            // Trampoline calls ChooseVessel(3).
            int kind = k;
            Choice(names[k], kinds, group, () => portal.ChooseVessel(kind));
        }
        return panel;
    }

    /// <summary>The vessel prefab: selection icon, slash creator, sounds, looks of each kind and the moving platform's side buttons.</summary>
    static GameObject Vessel(string name, Type script, GameObject portal)
    {
        // The vessel is tagged Sacrificial and gets a 0.8 by 0.8 collider.
        var vessel = Tagged("Sacrificial", Obj(name, null, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), script));
        Box(vessel, 0.8f, 0.8f);
        Obj("SelectIndicator", vessel);
        // The SlashCreator child has its own 0.8 by 0.8 collider and the two particle prefabs.
        var slash = Obj("SlashCreator", vessel, typeof(SlashCreatorScript));
        Box(slash, 0.8f, 0.8f);
        slash.GetComponent<SlashCreatorScript>().slashGuide = Particles("SlashGuide");
        slash.GetComponent<SlashCreatorScript>().bloodyDust = Particles("BloodyDust");

        // The side-button panel is made with no parent, and it becomes a prefab once its buttons
        // are wired.
        var sides = UI("ButtonsMoving", null, typeof(MessageSenderMovingScript), typeof(Animator));
        var sender = sides.GetComponent<MessageSenderMovingScript>();
        // SideLeft and SideRight call the sender script on the same panel.
        Press("SideLeft", sides, sender.SendLeft);
        Press("SideRight", sides, sender.SendRight);

        // Dynamic for the same reason as in Player: VesselMovementScript and VesselTutorialScript
        // must both have these fields.
        dynamic v = vessel.GetComponent(script);
        v.playerSounds = vessel.GetComponent<AudioSource>();
        v.Jump = Sound("Jump", 0.3f);
        v.Land = Sound("Land", 0.3f);
        v.Death = Sound("Death", 0.5f);
        v.Sacrifice = Sound("Sacrifice", 0.5f);
        v.normal = Controller("NormalVessel");
        v.moving = Controller("MovingVessel");
        v.sliced = Controller("SlicedVessel");
        v.trampoline = Controller("TrampolineVessel");
        v.sacrificedNormal = Art("NormalPlatform");
        v.sacrificedMoving = Art("MovingPlatform");
        v.sacrificedSliced = Art("SlicedPlatform");
        v.sacrificedTrampoline = Art("TrampolinePlatform");
        v.normalSprite = Art("NormalVessel");
        v.movingSprite = Art("MovingVessel");
        v.slicedSprite = Art("SlicedVessel");
        v.trampolineSprite = Art("TrampolineVessel");
        // The side buttons become a prefab only after their listeners are added.
        v.buttonMoving = Engine.Prefab(sides);
        v.portalGameObject = portal;
        v.particleEffect = Particles("LandingDust");
        v.slashCreator = slash;
        return Engine.Prefab(vessel);
    }

    /// <summary>A reward chest: dust, the chest button and the reward that it reveals (child 2).</summary>
    static GameObject ChestPanel(GameObject parent, Type reward)
    {
        // Children are added in the order Dust, Chest, Reward, which makes the reward child index
        // 2.
        var panel = UI("ChestPanel", parent);
        UI("Dust", panel, typeof(ParticleSystem));
        var chest = Press("Chest", panel, null, typeof(ChestButtonScript), typeof(Animator), typeof(AudioSource));
        Audio(chest.gameObject, Sound("ChestOpen", 1));
        chest.onClick.AddListener(chest.GetComponent<ChestButtonScript>().ChestClicked);
        var prize = Press("Reward", panel, null, typeof(AudioSource), reward).gameObject;
        // Clicking the reward sends ChestWasClicked to every script on the reward object.
        prize.GetComponent<Button>().onClick.AddListener(() => prize.SendMessage("ChestWasClicked"));
        Label("RewardText", prize);
        UI("Stars", prize).SetActive(false);
        // Only RandomizeChestScript gets the two sounds; a tutorial reward with
        // RandomizeChestTutorialScript gets none.
        if (prize.GetComponent<RandomizeChestScript>() != null)
        {
            prize.GetComponent<RandomizeChestScript>().tic = Sound("Tic", 0.05f);
            prize.GetComponent<RandomizeChestScript>().rewardHere = Sound("RewardHere", 1);
        }
        return panel;
    }
}
