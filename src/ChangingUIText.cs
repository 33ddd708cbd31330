/*
 * Sets up one level-select button whose object name is its level number: it labels the button,
 * unlocks it if the player has reached that level, and for beaten levels shows a rating of three
 * vessel icons from the share of platforms sacrificed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangingUIText : MonoBehaviour
{
    Text levelText;
    Button levelButton;
    GameObject SP1;
    GameObject SP2;
    GameObject SP3;
    public Sprite fullVessel;
    public Sprite halfVessel;
    public Sprite noVessel;
    void Start()
    {
        levelText = this.gameObject.transform.GetChild(0).GetComponent<Text>();
        levelText.text = this.gameObject.name;

        levelButton = this.gameObject.GetComponent<Button>();
        levelButton.interactable = false;
        // The second child holds the three rating icons, all reset to empty before any check.
        SP1 = levelButton.gameObject.transform.GetChild(1).GetChild(0).gameObject;
        SP2 = levelButton.gameObject.transform.GetChild(1).GetChild(1).gameObject;
        SP3 = levelButton.gameObject.transform.GetChild(1).GetChild(2).gameObject;
        
        SP1.GetComponent<Image>().sprite = noVessel;
        SP2.GetComponent<Image>().sprite = noVessel;
        SP3.GetComponent<Image>().sprite = noVessel;
        int intLevel;
        // A name that does not parse leaves intLevel at 0, which always passes both checks below.
        int.TryParse(this.gameObject.name, out intLevel);

        Debug.Log(PlayerPrefs.GetInt("LevelBeat", 0));
        // A level is playable up to one past the highest beaten and rated only up to it: with
        // LevelBeat 4, level 5 is playable but unrated and level 6 stays locked.
        if (PlayerPrefs.GetInt("LevelBeat", 0) + 1 >= intLevel) //parse level
        {
            levelButton.interactable = true;
            if (PlayerPrefs.GetInt("LevelBeat", 0) >= intLevel)
            {
                float ratio = PlayerPrefs.GetFloat("Level" + intLevel + "Ratio", 0);
                // A stored ratio of 0 is recomputed from sacrificed and total platform counts; if
                // both are missing that is 0/0, a NaN that fails every comparison and falls to the
                // last branch.
                if( ratio == 0)
                {
                    int sacrificedPlatforms = PlayerPrefs.GetInt("Level" + intLevel + "SP", 0);
                    int totalPlatforms = PlayerPrefs.GetInt("Level" + intLevel + "TotalSPs", 0);
                    ratio = (float)sacrificedPlatforms / totalPlatforms;
                }
                Debug.Log("Level" + intLevel + "Ratio RECEIVED: " + ratio);
                // Thresholds fill icons in half steps; for example 7 of 10 platforms is 0.7,
                // giving full, full, half.
                if (ratio >= 0.8f)
                {
                    SP1.GetComponent<Image>().sprite = fullVessel;
                    SP2.GetComponent<Image>().sprite = fullVessel;
                    SP3.GetComponent<Image>().sprite = fullVessel;
                    
                }
                else if (ratio >= 0.65f)
                {
                    SP1.GetComponent<Image>().sprite = fullVessel;
                    SP2.GetComponent<Image>().sprite = fullVessel;
                    SP3.GetComponent<Image>().sprite = halfVessel;
                    
                }
                else if (ratio >= 0.50f)
                {
                    SP1.GetComponent<Image>().sprite = fullVessel;
                    SP2.GetComponent<Image>().sprite = fullVessel;
                    SP3.GetComponent<Image>().sprite = noVessel;
                    
                }
                else if (ratio >= 0.35f)
                {
                    SP1.GetComponent<Image>().sprite = fullVessel;
                    SP2.GetComponent<Image>().sprite = halfVessel;
                    SP3.GetComponent<Image>().sprite = noVessel;
                   
                }
                else if (ratio >= 0.20f)
                {
                    SP1.GetComponent<Image>().sprite = fullVessel;
                    SP2.GetComponent<Image>().sprite = noVessel;
                    SP3.GetComponent<Image>().sprite = noVessel;
                   
                }
                else
                {
                    // Anything under 0.2, zero included, still shows half a vessel.
                    SP1.GetComponent<Image>().sprite = halfVessel;
                    SP2.GetComponent<Image>().sprite = noVessel;
                    SP3.GetComponent<Image>().sprite = noVessel;
                    
                }
                    
            }
            
        }
    }

    void Update()
    {
    }
    
}
