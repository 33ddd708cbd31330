/*
 * Shows the tutorial's win screen in two steps. Awake finds the main panel, win screen, chest
 * panel and Okay button, and hides the last three. LevelWasBeat swaps the main panel for the win
 * screen, and NoAnimationEnd then reveals the chest panel and Okay button.
 */
using UnityEngine;

public class TutorialBeatenScript : MonoBehaviour
{
    // Containers
    GameObject containerOfMainPanel;
    GameObject containerOfWinScreen;
    GameObject chestPanel;
    GameObject okayButton;

    void Awake()
    {
        //Find Containers
        containerOfMainPanel = GameObject.Find("ContainerOfMainPanel").gameObject;
        containerOfWinScreen = GameObject.Find("WinScreen").gameObject;
        okayButton = GameObject.Find("Okay").gameObject;
        okayButton.SetActive(false);
        chestPanel = GameObject.Find("ChestPanel").gameObject;
        chestPanel.SetActive(false);

        // Activation Variables
        containerOfWinScreen.SetActive(false);
    }

    public void LevelWasBeat(int platformsInScene)
    {
        // Deactivations
        containerOfMainPanel.SetActive(false);

        containerOfWinScreen.SetActive(true);
    }

    public void NoAnimationEnd()
    {
        chestPanel.SetActive(true);
        okayButton.SetActive(true);
    }
}
