/*
 * Sets up a level button: it shows the object's name as its label and stays unclickable unless the
 * saved LevelBeat count is at least 36.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * This script is for the level that the player has beaten, or not beaten.
 * Level text and won/lost level.
 */
public class WonScript : MonoBehaviour
{
    Text levelText;                     // name of the button  
    Button levelButton;                 // button of the level

    /*
     * Get the all nessasary components.
     */
    void Start()
    {
        // Child 0 must carry the Text component.
        levelText = gameObject.transform.GetChild(0).GetComponent<Text>();
        levelText.text = gameObject.name;                                   // print out the name of the level

        levelButton = gameObject.GetComponent<Button>();
        levelButton.interactable = false;                                   // button of this level is unpressable

        // GetInt returns 0 when the key is missing, so a fresh save keeps the button locked; a
        // stored 35 stays locked and 36 unlocks it.
        if (PlayerPrefs.GetInt("LevelBeat", 0) >= 36)
        {
            levelButton.interactable = true;
        }
    }

    void Update()
    {
        
    }
}
