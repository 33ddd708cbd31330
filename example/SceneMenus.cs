// The LevelList scene (with the music, made once), and the Win scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the menu that opens on start and after Back.
    /// </summary>
    static void LevelList()
    {
        // GameObject.Find sees active objects only, so a new Music object is made only when no
        // active one named Music exists.
        if (GameObject.Find("Music") == null)
        {
            var music = Obj("Music", null, typeof(AudioSource), typeof(SongsToPlayScript));
            music.GetComponent<SongsToPlayScript>().song1 = Sound("Song1", 20);
            music.GetComponent<SongsToPlayScript>().song2 = Sound("Song2", 25);
        }

        // The camera moves over the row of level buttons: one world unit is one screen pixel.
        var camera = Camera(540);
        var scroll = camera.AddComponent<ScrollMovement>();
        Audio(camera, Sound("Swoosh", 0.5f));
        var full = Art("FullVessel");
        var half = Art("HalfVessel");
        var none = Art("NoVessel");

        var canvas = Canvas("Canvas");
        // HideOnStart keeps the panel active while the scene wakes, then hides it.
        var panel = UI("LevelPanel", canvas, typeof(HideOnStart));
        var whatLevel = Label("WhatLevel", panel);
        var play = Press("Play", panel, null, typeof(OkayButtonScript), typeof(AudioSource));
        play.onClick.AddListener(play.GetComponent<OkayButtonScript>().GoToLevel);
        Press("Close", panel, () => panel.SetActive(false));

        var levels = UI("Levels", null);
        for (int i = 1; i <= 36; i++)
        {
            // Copies the level number so that each button's click shows its own number.
            int level = i;
            var button = Press(level.ToString(), levels, () => { whatLevel.text = "Level " + level; panel.SetActive(true); }, typeof(ChangingUIText));
            // Buttons sit at x = 400·level + 400: level 1 is at 800 and level 36 at 14800, 400
            // apart, with 300-unit colliders that leave a 100-unit gap between them.
            button.transform.position = new Vector3(400 * level + 400, 0, 0);
            Box(button.gameObject, 300, 300);
            Label("Label", button.gameObject);
            var rating = UI("Rating", button.gameObject);
            // Star images are named with the level number first, such as 7 SP2, so each name is
            // unique across all 36 buttons.
            for (int s = 1; s <= 3; s++) UI(level + " SP" + s, rating, typeof(Image));
            var ui = button.GetComponent<ChangingUIText>();
            ui.fullVessel = full;
            ui.halfVessel = half;
            ui.noVessel = none;
        }

        // Tutorial and Shop open the same panel as the level buttons, with their own heading text.
        Press("Tutorial", canvas, () => { whatLevel.text = "Tutorial"; panel.SetActive(true); });
        Press("Shop", canvas, () => { whatLevel.text = "Shop"; panel.SetActive(true); });
        // The scroll script keeps the two buttons as objects, and their clicks call its camera
        // moves.
        scroll.backButton = Press("BackToStart", canvas, scroll.MoveCameraToStart).gameObject;
        scroll.resetButton = Press("NextLevel", canvas, scroll.MoveCameraToLevel).gameObject;
    }

    static void Win()
    {
        // The Win scene has only a heading and a Levels button whose click calls
        // BackButtonScript.Back.
        Camera(5);
        var canvas = Canvas("Canvas");
        Label("Congratulations", canvas, "You beat every level!");
        var button = Press("Levels", canvas, null, typeof(WonScript), typeof(BackButtonScript));
        button.onClick.AddListener(button.GetComponent<BackButtonScript>().Back);
        Label("Label", button.gameObject);
    }
}
