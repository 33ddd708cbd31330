/*
 * Keeps track of the selected object, which defaults to the scene's player. The tutorial scene
 * uses "PlayerTutorial"; any other scene uses "Player". Each time the selection is set, the player
 * is sent ChangeJumpUI with it. If the selected object is destroyed, Update falls back to the
 * player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectionScript : MonoBehaviour
{

    public GameObject whatSelected;
    private GameObject player;
    private MovementScript playerScript;
    private MovementTutorialScript playerTutorialScript;
    private GameObject tutorial;


    // Start is called before the first frame update
    void Start()
    {
       // The scene name decides which player object and movement component are used.
       if(SceneManager.GetActiveScene().name == "Tutorial")
        {
            tutorial = GameObject.Find("Tutorial").gameObject;
            whatSelected = GameObject.Find("PlayerTutorial");
            player = whatSelected;
            playerTutorialScript = player.GetComponent<MovementTutorialScript>();
            player.SendMessage("ChangeJumpUI", whatSelected);
        }
       else
        {
            whatSelected = GameObject.Find("Player");
            player = whatSelected;
            playerScript = player.GetComponent<MovementScript>();
            player.SendMessage("ChangeJumpUI", whatSelected);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's == treats a destroyed object as null, so destroying the selection brings back
        // the player.
        if (whatSelected == null)
        { ChangeToPlayer(); }
    }

    void ChangeToPlayer()
    {
        whatSelected = player;
        // The jump UI is told again about the restored selection.
        player.SendMessage("ChangeJumpUI", whatSelected);
    }
}
