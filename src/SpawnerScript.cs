// Importable library that I keep in every script
using UnityEngine;
using UnityEngine.SceneManagement;

// Sets the script for the portal that gives out the vessels and keeps the lives of the player
public class SpawnerScript : MonoBehaviour
{
    // The vessel prefab of this scene
    public GameObject vessel;
    // How many vessels the level gives
    public int platformsInScene;
    // How many lives the player has left
    public int health;
    // Used to check if the game is over
    public bool noMovement;
    // The kind of vessel to spawn: 0 normal, 1 moving, 2 sliced, 3 trampoline, 4 extra
    private int typeOfVessel;
    private GameObject vesselCreated;
    // The player and what is selected, only the player can call a vessel
    private GameObject player;
    private SelectionScript selectorScript;
    // Only used in the tutorial
    private bool tutorial;
    private TutorialScript tutorialScript;

    // Will find other components as soon as the scene loads and saves how many vessels this scene gives
    void Start()
    {
        tutorial = SceneManager.GetActiveScene().name == "Tutorial";
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "TotalSPs", platformsInScene);
        selectorScript = GameObject.Find("Selector").GetComponent<SelectionScript>();
        if (tutorial)
        {
            player = GameObject.Find("PlayerTutorial").gameObject;
            tutorialScript = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
        }
        else
        {
            player = GameObject.Find("Player").gameObject;
        }
        noMovement = false;
    }

    // For the toggles that choose the kind of vessel
    public void ChooseVessel(int kind)
    {
        typeOfVessel = kind;
        // The tutorial goes on once the taught kind is chosen
        if (tutorial)
        {
            if ((tutorialScript.tutorialCounter == 6 && kind == 4) || (tutorialScript.tutorialCounter == 10 && kind == 1) ||
                (tutorialScript.tutorialCounter == 15 && kind == 2) || (tutorialScript.tutorialCounter == 19 && kind == 3))
            {
                tutorialScript.UpdateTutorialCounter();
            }
        }
    }

    // For the portal button, spawns the chosen vessel if the player is selected and it can be paid
    public void SpawnVessel()
    {
        if (selectorScript.whatSelected != player || noMovement)
        {
            return;
        }
        // An extra vessel is paid from the stock alone, without ruining your score, the tutorial asks for no stock
        if (typeOfVessel == 4)
        {
            if (!tutorial)
            {
                if (PlayerPrefs.GetInt("ExtraVesselToUse", 0) == 0)
                {
                    Debug.Log("No extra vessels left");
                    return;
                }
                PlayerPrefs.SetInt("ExtraVesselToUse", PlayerPrefs.GetInt("ExtraVesselToUse", 0) - 1);
            }
        }
        else
        {
            if (platformsInScene == 0)
            {
                Debug.Log("No vessels left in this level");
                return;
            }
            if (typeOfVessel != 0 && !tutorial)
            {
                string stock = StockKey(typeOfVessel);
                if (PlayerPrefs.GetInt(stock, 0) == 0)
                {
                    Debug.Log("No " + stock + " left");
                    return;
                }
                PlayerPrefs.SetInt(stock, PlayerPrefs.GetInt(stock, 0) - 1);
            }
            platformsInScene--;
        }

        vesselCreated = Instantiate(vessel, transform.position, transform.rotation);
        int typeOfSP = typeOfVessel == 4 ? 0 : typeOfVessel;
        if (tutorial)
        {
            vesselCreated.GetComponent<VesselTutorialScript>().typeOfSP = typeOfSP;
        }
        else
        {
            vesselCreated.GetComponent<VesselMovementScript>().typeOfSP = typeOfSP;
        }
        selectorScript.whatSelected = vesselCreated;
        player.SendMessage("ChangeJumpUI", vesselCreated);

        // The tutorial goes on once the vessel of that step is spawned
        if (tutorial)
        {
            int step = tutorialScript.tutorialCounter;
            if (step == 2 || step == 7 || step == 11 || step == 16 || step == 20)
            {
                tutorialScript.UpdateTutorialCounter();
            }
        }
    }

    // The stock key that a moving, sliced or trampoline vessel is paid from
    private string StockKey(int kind)
    {
        if (kind == 1)
        {
            return "MovingPlatformToUse";
        }
        else if (kind == 2)
        {
            return "SplitPlatformToUse";
        }
        return "TrampolinePlatformToUse";
    }

    // Takes one life and puts the player back at the portal, or ends the game when there are none left
    public void HealthDeduction()
    {
        if (health > 0)
        {
            health--;
            player.transform.position = transform.position;
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        else
        {
            noMovement = true;
            Invoke("RestartScene", 1.0f);
        }
    }

    // Loads the scene again once the game is over
    private void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
