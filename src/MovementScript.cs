// Importable library that I keep in every script
using UnityEngine;
using UnityEngine.UI;

// Sets the script for movement on the Player/Vessels objects
public class MovementScript : MonoBehaviour
{
    private bool grounded;
    // Used to check if the jump buttons are being pressed
    public bool vesselJumped;
    // Used to check if the vessel has been sacrificed
    public bool sacrificeTheVessel;
    // For the movement of the player/vessels
    private Rigidbody2D rb;
    // Shows which object is selected
    private GameObject selectIndicator;
    // Sounds used for the players/vessels
    public AudioSource playerSounds;
    public AudioClip Jump;
    public AudioClip Land;
    public AudioClip Death;
    public AudioClip LostLevel;
    // To change the sprites for arrow movement and jump
    private Animator animator;
    private GameObject vesselButtons;
    private Image buttonImage;
    private Image jumpImage;
    private Image playerJump;
    public Sprite notClicked;
    public Sprite rightClicked;
    public Sprite leftClicked;
    public Sprite jumpClicked;
    public Sprite jNotClicked;
    public Sprite suicideClicked;
    public Sprite playerJumped;
    public Sprite playerNotJumped;
    // This will find which player has been selected
    private GameObject selector;
    private SelectionScript selectorScript;
    // Used to check if the game is over
    private SpawnerScript portalScript;
    // Used to move the vessels/players left or right
    public bool buttonDownLeft;
    public bool buttonDownRight;
    // Used to create particle effect when the player/vessel lands on platform
    public GameObject particleEffect;
    private GameObject particleCreated;
    // Will find the required components as soon as the game starts at the very beginning
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        buttonImage = GameObject.Find("ButtonImage").GetComponent<Image>();
        playerJump = GameObject.Find("PlayerJump").GetComponent<Image>();
        vesselButtons = GameObject.Find("VesselButtons").gameObject;
        jumpImage = vesselButtons.transform.GetChild(0).GetComponent<Image>();
        selectIndicator = gameObject.transform.GetChild(0).gameObject;
    }
    // Will find other components as soon as the scene loads
    void Start()
    {
        selector = GameObject.Find("Selector").gameObject;
        selectorScript = selector.GetComponent<SelectionScript>();
        portalScript = GameObject.Find("Portal").gameObject.GetComponent<SpawnerScript>();
        vesselJumped = false;
        animator = gameObject.GetComponent<Animator>();
        grounded = false;
        sacrificeTheVessel = false;
    }
    // Checks each frame what needs to happen (Changing of player to move based on current one that is selected and moving it)
    void Update()
    {
        // If the player/vessel is selected
        if (selectorScript.whatSelected == this.gameObject)
        {
            if (!selectIndicator.activeSelf)
            {
                selectIndicator.SetActive(true);
                sacrificeTheVessel = false;
            }
            // If the game isn't over
            if (!portalScript.noMovement)
            {
                // If the right button is pressed
                if (buttonDownRight)
                {
                    // If moving too fast, stop adding more force
                    if (rb.velocity.x <= 3.0f)
                    {
                        rb.AddForce(new Vector2(50.0f, 0.0f));
                    }
                    // Sets the animation to facing right
                    animator.SetInteger("State", 0);
                }

                // If the left button is pressed
                if (buttonDownLeft)
                {
                    // If moing too fast, stop adding more force
                    if (rb.velocity.x >= -3.0f)
                    {
                        rb.AddForce(new Vector2(-50.0f, 0.0f));
                    }
                    // Sets the animation to facing left
                    animator.SetInteger("State", 1);
                }

                // If no buttons are being pressed
                if (!buttonDownLeft && !buttonDownRight && grounded)
                {
                    rb.velocity = new Vector2(0, rb.velocity.y);
                }
            }
        }
        // If the player/vessel is not selected
        else
        {
            if (selectIndicator.activeSelf)
            {
                selectIndicator.SetActive(false);
            }
        }
    }

    // Using if the sprite hits a collider
    private void OnCollisionEnter2D(Collision2D hit)
    {
        // If the player/vessel hits something that costs a life
        if (hit.gameObject.tag == "Lost")
        {
            if (portalScript.health > 0)
            { 
                playerSounds.clip = Death;
                playerSounds.Play();
            }
            else
            {
                playerSounds.clip = LostLevel;
                playerSounds.Play();
            }
            grounded = false;
            portalScript.HealthDeduction();
        }
        if (hit.gameObject.tag == "Win")
        {
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point) );
            hit.gameObject.transform.parent.SendMessage("BeatTheLevel", portalScript.platformsInScene);
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
        }
        // If the player/vessel collides with a platform, they are able to jump again
        if (hit.gameObject.tag == "Platform")
        {
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
            if (grounded == false && !playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
            }
            grounded = true;
        }
        // Whatever lands on this platform will automatically jump again (This is for making the vessel move between platforms that are high up)
        if (hit.gameObject.tag == "PlatformT")
        {
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
                rb.AddForce(transform.up * 500.0f);
            }
        }
    }

    private void ParticlePlacement(Vector2 position)
    {
        if (position.y <= -0.7f)
        {
            Vector2 bottom = new Vector2(transform.position.x + position.x, transform.position.y - 0.6f);
            particleCreated = Instantiate(particleEffect, new Vector3(bottom.x, bottom.y, 0), transform.rotation);
            Destroy(particleCreated, 3.0f);
        }
        else if (position.y >= 0.7f)
        {
            Vector2 top = new Vector2(transform.position.x + position.x, transform.position.y + 0.6f);
            particleCreated = Instantiate(particleEffect, new Vector3(top.x, top.y, 0), transform.rotation);
            Destroy(particleCreated, 3.0f);
        }
        else if (position.x <= -0.3f)
        {
            Vector2 left = new Vector2(transform.position.x - 0.3f, transform.position.y + position.y);
            particleCreated = Instantiate(particleEffect, new Vector3(left.x, left.y, 0), transform.rotation);
            Destroy(particleCreated, 3.0f);
        }
        else
        {
            Vector2 right = new Vector2(transform.position.x + 0.3f, transform.position.y + position.y);
            particleCreated = Instantiate(particleEffect, new Vector3(right.x, right.y, 0), transform.rotation);
            Destroy(particleCreated, 3.0f);
        }
    }

    // If the player/vessel is not touching the thing they once touched
    private void OnCollisionExit2D(Collision2D hit)
    {
        // For vessels to make them jump up platforms automatically when they hit them
        if (hit.gameObject.tag == "PlatformT")
        {
            animator.Play("Jump");
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Jump;
                playerSounds.Play();
            }
        }
    }
    // ------
    // Vessel Controllers (UI Buttons)
    // ------

    // If the right arrow is pressed
    public void MoveRightDown()
    {
        buttonDownRight = true;
        buttonImage.sprite = rightClicked;
    }

    // For when the player sacrifices the vessel
    public void SacrificedVessel()
    {
        sacrificeTheVessel = true;
        jumpImage.sprite = suicideClicked;
    }

    // If the right arrow isn't pressed
    public void MoveRightUp()
    {
        buttonDownRight = false;
        buttonImage.sprite = notClicked;
    }

    // If the left arrow is pressed
    public void MoveLeftDown()
    {
        buttonDownLeft = true;
        buttonImage.sprite = leftClicked;
    }

    // If the left arrow isn't pressed
    public void MoveLeftUp()
    {
        buttonDownLeft = false;
        buttonImage.sprite = notClicked;
    }

    // For the buttons for the vessels jumping
    public void MoveUpDown()
    {
        vesselJumped = true;
        jumpImage.sprite = jumpClicked;
    }

    // For making the vessel jump
    public void MoveUpUp()
    {
        vesselJumped = false;
        JumpReset();
    }

    // For giving the sprite back to what it was
    public void JumpReset()
    {
        jumpImage.sprite = jNotClicked;
    }
    // ------
    // Player Controller (UI Buttons)
    // ------

    // If player jump is pressed
    public void MoveUpPlayer()
    {
        // If player jump is pressed, it checks if they are touching the floor then changes it to being pressed
        if (grounded)
        {
            playerJump.sprite = playerJumped;
            animator.Play("Jump");
            Vector3 temp = rb.velocity;
            rb.velocity = new Vector3(temp.x, 0f, temp.z);
            rb.AddForce(transform.up * 420.0f);
            grounded = false;
            playerSounds.clip = Jump;
            playerSounds.Play();
        }
    }

    // If player jump isn't pressed
    public void MoveUpPlayerUp()
    {
        JumpResetPlayer();
    }

    // For giving the sprite back to what it was
    public void JumpResetPlayer()
    {
        playerJump.sprite = playerNotJumped;
    }

    // Changes the jump button UI depending the current selection
    private  void ChangeJumpUI(GameObject whatIsSelected)
    {
        // For if a vessel is selected
        if (whatIsSelected.name != "Player")
        {
            if (!vesselButtons.gameObject.activeSelf)
            {
                vesselButtons.gameObject.SetActive(true);
                playerJump.gameObject.SetActive(false);
                JumpReset();
            }
        }
        // For if the player is selected
        else
        {
            vesselButtons.gameObject.SetActive(false);
            playerJump.gameObject.SetActive(true);
            JumpResetPlayer();
        }
    }
}
