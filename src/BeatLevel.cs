/*
 * Saves a beaten level: the number after the scene name's first five characters raises LevelBeat
 * when higher, the platforms left are stored, and LevelWasBeat is sent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeatLevel : MonoBehaviour
{
    public void BeatTheLevel(int platformsInScene)
    {
        int level;
        int.TryParse(SceneManager.GetActiveScene().name.Substring(5), out level);

        if (PlayerPrefs.GetInt("LevelBeat", 0) < level)
        {
            PlayerPrefs.SetInt("LevelBeat", level);
        }
        PlayerPrefs.SetInt("Level" + level + "SP", platformsInScene);

        gameObject.SendMessage("LevelWasBeat", platformsInScene);
    }
}
