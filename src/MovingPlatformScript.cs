// Importable library that I keep in every script
using UnityEngine;

// Sets the script to at the start of the game it stays put, when the vessel come near it starts to make it move
public class MovingPlatformScript : MonoBehaviour
{
    // To keep track of how far the platform has currently moved
    private Vector3 startPosition;
    // To check what direction the platform needs to be moving
    private bool goingLeft;
    // To keep track of how far the platform can move in one direction
    private int counter;
    private bool start;
    private int COUNTER = 150;

    // Will find the required components as soon as the game starts at the very beginning
    void Start()
    {
        startPosition = transform.position;
        counter = COUNTER;
    }

    // Checks each frame what needs to happen (Changes the direction in which the platform is moving)
    void Update()
    {
        if (start)
        {
            // If the counter hasn't reached 0
            if (counter > 0)
            {
                // If the platform is meant to be going left
                if (goingLeft)
                {
                    transform.Translate(Vector3.left * Time.deltaTime);
                    counter--;
                }
                // If the platform is meant to be going right
                else
                {
                    transform.Translate(Vector3.right * Time.deltaTime);
                    counter--;
                }
            }
            // If the counter has reached 0
            else
            {
                // Resets the counter back to the max
                counter = COUNTER;
                // Changes what way the platform needs to be going
                if (goingLeft)
                {
                    goingLeft = false;
                }
                else
                {
                    goingLeft = true;
                }
            }
        }
    }

    private void StartTheMovementLeft()
    {
        goingLeft = true;
        start = true;
        Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
    }

    private void StartTheMovementRight()
    {
        goingLeft = false;
        start = true;
        Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
    }

    // for when the player touches the platform and moves with it
    void OnCollisionStay2D(Collision2D hit)
    {
        // If the player is touching the platform
        if (start && (hit.gameObject.name == "Player" ||  hit.gameObject.tag == "Sacrificial" || hit.gameObject.name == "PlayerTutorial")) {

            if (goingLeft)
            {
                hit.transform.Translate(Vector3.left * Time.deltaTime);
            }
            else
            {
                hit.transform.Translate(Vector3.right * Time.deltaTime);
            }
        }
    }
}
