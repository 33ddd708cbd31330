/*
 * Drives one helper character. Each frame it reads the input flags on the player's MovementScript
 * to push it left or right, brakes it when grounded, jumps when vesselJumped is set, and
 * sacrifices it once when sacrificeTheVessel is set. Awake caches components on this object; Start
 * then finds scene objects by name and chooses sprite, animator controller and sacrificed sprite
 * from typeOfSP, so typeOfSP must be set before Start runs. Collisions with tagged objects set
 * grounded, play sounds and spawn particles. A sacrifice turns the character into a kinematic
 * platform of its kind and removes this component; the moving kind waits for ChooseSideToMove
 * first.
 */
using UnityEngine;

/*
 * This script is for the Vessel objects. This script is for moving, 
 * sounds when they are sacrificed and the paticles effects related,
 * sacrifice method, animations and communicating with other scripts.
 * Also adding scripts for the sacrificed Vessels to make them moving after sacrifice.
 */


/*
 * Script will excute for every Vessel object in the scene, this will happen because of Awake() function.
 */
public class VesselMovementScript : MonoBehaviour
{
    /// <summary>
    /// Set true only on landing on a "Platform"-tagged object and cleared by MoveUp or by leaving the
    /// last such object touched, so one landing allows one jump; landing on "PlatformT" never sets it,
    /// so a trampoline bounce cannot be followed by a jump.
    /// </summary>
    private bool grounded;                                                      // grounded is true if the player is on top of grounded objects, like platforms
    private int platformsTouched;                                               // how many "Platform"-tagged objects the vessel touches
    
    // public properties
    public AudioSource playerSounds;                                            // AudioSource
    public AudioClip Jump;
    public AudioClip Land;
    public AudioClip Death;
    public AudioClip Sacrifice;

    // components
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private BoxCollider2D bCollider;
    private GameObject selectIndicator;
    private Animator animator;

    // set in the inspector 
    // runtime animator controllers and sprites
    public RuntimeAnimatorController normal;
    public RuntimeAnimatorController moving;
    public RuntimeAnimatorController sliced;
    public RuntimeAnimatorController trampoline;
    /// <summary>
    /// sacrificedPlatform is overwritten in Start with one of the four per-type sprites; the other
    /// four fields only serve as its sources.
    /// </summary>
    public Sprite sacrificedPlatform, sacrificedNormal, sacrificedMoving, sacrificedSliced, sacrificedTrampoline;
    public Sprite normalSprite, movingSprite, slicedSprite, trampolineSprite;

    // others
    private GameObject selector;
    private SelectionScript selectorScript;
    /// <summary>
    /// Values outside 1 to 3 get the normal look in Start, but SacrificePlatform has no branch for
    /// anything other than 0 to 3.
    /// </summary>
    public int typeOfSP;                            // type of Vessel. Normal = 0, MP = 1, CP = 2, TP = 3

    // buttons for controlling the moving platforms, clones buttons and parent object that contains buttons
    public GameObject buttonMoving;
    /// <summary>
    /// The left/right choice button made in SacrificeMoving, parented to the canvas.
    /// </summary>
    private GameObject buttonClone;
    private GameObject mainCanvas;

    // pause buttons
    private bool pause;

    // player and check if it's sacrificed or not and player script
    private GameObject player;
    private MovementScript playerScript;

    // portal stuff -> end of the map
    private SpawnerScript portalScript;
    public GameObject portalGameObject;                             // portal object
    /// <summary>
    /// Keeps SacrificePlatform to one call while the player's sacrifice flag stays set; this
    /// matters for the moving kind, whose component survives until a side is chosen and would
    /// otherwise spawn a new button every frame.
    /// </summary>
    private bool sacrificed;

    // particle effects
    public GameObject particleEffect;
    private GameObject particleCreated;

    // the other
    public GameObject slashCreator;                                 // sacrifice the vessel used communication with slashcreator


    /*
    * Initializing all fields.
    * We add GameObjects and Components that are on the same object to this script so we can control them.
    * Setting up the buttons that are used for not sacrificed Vessel Moving Platforms.
    */
    private void Awake()
    {
        pause = false;
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        bCollider = GetComponent<BoxCollider2D>();
        // Child 0 must be the selection icon; Update turns it on every frame and the sacrifice
        // methods turn it off.
        selectIndicator = gameObject.transform.GetChild(0).gameObject;              // getting the child that is the selected icon

        sacrificed = false;
    }

    /*
    * We set up all GameObjects and their components that we use from the scene.
    * Then we avoid people double jumping by setting this to false.
    * And we switch the prefabe for this player and set up its sprite and its
    * power, depends of what it is.
    */
    private void Start()
    {
        // GameObject.Find returns null for a missing name and reading .gameObject from it throws,
        // so the scene must contain objects named Selector, Player, Portal and Canvas.
        selector = GameObject.Find("Selector").gameObject;
        selectorScript = selector.GetComponent<SelectionScript>();
        player = GameObject.Find("Player").gameObject;
        playerScript = player.GetComponent<MovementScript>();
        portalScript = GameObject.Find("Portal").gameObject.GetComponent<SpawnerScript>();
        animator = GetComponent<Animator>();
        mainCanvas = GameObject.Find("Canvas");
        grounded = false;

        // For example, typeOfSP 2 shows slicedSprite with the sliced controller now and swaps to
        // sacrificedSliced when sacrificed.
        if (typeOfSP == 1)
        {
            sacrificedPlatform = sacrificedMoving;
            gameObject.GetComponent<SpriteRenderer>().sprite = movingSprite;
            animator.runtimeAnimatorController = moving;
        }
        else if (typeOfSP == 2)
        {
            sacrificedPlatform = sacrificedSliced;
            gameObject.GetComponent<SpriteRenderer>().sprite = slicedSprite;
            animator.runtimeAnimatorController = sliced;
        }
        else if (typeOfSP == 3)
        {
            sacrificedPlatform = sacrificedTrampoline;
            gameObject.GetComponent<SpriteRenderer>().sprite = trampolineSprite;
            animator.runtimeAnimatorController = trampoline;
        }
        else
        {
            sacrificedPlatform = sacrificedNormal;
            gameObject.GetComponent<SpriteRenderer>().sprite = normalSprite;
            animator.runtimeAnimatorController = normal;
        }
    }

    /*
     * Every frame we call other functions below and we change the selector.
     * This is for the player to be moving, no matter is jumping or falling, if they are sacrificed yet.
     */
    private void Update()
    {
        // changing the seleector
        if (!selectIndicator.activeSelf)
        {
            // Because this runs every frame, the indicator only stays off once this component is
            // destroyed; between SacrificeMoving and ChooseSideToMove it stays on.
            selectIndicator.SetActive(true);
        }

        // using the player script meaning we have all variables that are set in that script
        
        // they are not allowed to exceed the max velocity, otherwise things break
        if (playerScript.buttonDownRight)
        {
            // Force is only added while the x speed is at most 3, so the speed stops growing near
            // that limit instead of being clamped exactly.
            if (rb.velocity.x <= 3f)
                rb.AddForce(new Vector2(50f, 0f));
        }

        // they are not allowed to exceed the max velocity, otherwise things break
        if (playerScript.buttonDownLeft)
        {
            // Mirror of the right-hand case, with the limit at -3.
            if (rb.velocity.x >= -3f)
                rb.AddForce(new Vector2(-50f, 0f));
        }

        // if the player released the keys they need to stop
        if ((!playerScript.buttonDownLeft) && (!playerScript.buttonDownRight))
        {
            // Braking only happens on the ground, so a character released in the air keeps its
            // horizontal momentum until it lands.
            if (grounded == true)
            {
                // the only velocity we want to keep is the y velocity, or falling speed
                Vector3 velocity = rb.velocity;
                rb.velocity = new Vector3(0, velocity.y, velocity.z);
            }
        }

        // the check if the platform is grounded
        if (playerScript.vesselJumped)
        {
            // MoveUp does nothing unless grounded, and this script clears vesselJumped only inside
            // MoveUp, so a jump pressed in the air fires on the first grounded frame.
            MoveUp();
            
        }

        // sacrifice the reacted platform
        if (playerScript.sacrificeTheVessel && !sacrificed)
        {
            // Destroy(this) inside the sacrifice takes effect after this frame, so the flag is
            // what stops a second call on the moving kind.
            SacrificePlatform();
            sacrificed = true;
        }
    }

    /*
    * Colision detector, that could give multiple sound effects depently on the actions done
    * and why the objects collided. If the player is on the platform then they are grounded = true
    * and if they are falling in the lowest ball of death, then they loose one life.
    * For the cpecifec items they have special stuff attached, like particle effect if they hit 
    * the grounded object.
    */
    private void OnCollisionEnter2D(Collision2D hit)
    {
        // if the vessel falls to the death zone then it is destroyed
        if (hit.gameObject.tag == "Lost")
        {
            // The object is destroyed 0.15 s after the Death clip starts, once control has gone
            // back to the player.
            playerSounds.clip = Death;
            playerSounds.Play();

            // change back to player
            selectorScript.SendMessage("ChangeToPlayer");

            // destroy this sacrifice
            Destroy(gameObject, 0.15f);
        }

        // if the vessel lands on grounded platform then they can make the player jump again
        if (hit.gameObject.tag == "Platform")
        {
            animator.Play("Idle");

            // The contact point is turned into this object's local space so ParticlePlacement can
            // tell which face was hit.
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));

            // Land only plays when the source is idle, so it does not cut off a Jump or Sacrifice
            // clip already playing.
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
            }

            platformsTouched++;
            grounded = true;
        }

        // if the vessel lands on grounded - trampoline platform then they can make the player jump again
        // this time the vessel will be hit and return back up into the air on its own
        if (hit.gameObject.tag == "PlatformT")
        {
            animator.Play("Idle");

            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));

            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
            }

            // Bounce force of 500 along transform.up, larger than the 420 of a normal jump;
            // grounded is left unchanged.
            rb.AddForce(transform.up * 500f);
        }

    }

    /*
     * Placing the paticles on the x and y coordinates of the hit of the object.
     */
    private void ParticlePlacement(Vector2 position)
    {
        // Vertical faces are tested first, so a corner hit such as local (0.5, -0.45) counts as a
        // bottom hit and spawns particles 0.3 below; any hit with y inside ±0.4 and x above -0.4
        // falls to the right-hand branch.
        if (position.y <= -0.4f)
        {
            Vector2 vec = new Vector2(transform.localPosition.x, (transform.localPosition.y) - 0.3f);
            particleCreated = Instantiate(particleEffect, vec, transform.rotation);
            // Each burst is removed after 3 seconds.
            Destroy(particleCreated, 3f);
        }
        else if (position.y >= 0.4f)
        {
            Vector2 vec = new Vector2(transform.localPosition.x, (transform.localPosition.y) + 0.3f);
            particleCreated = Instantiate(particleEffect, vec, transform.rotation);
            Destroy(particleCreated, 3f);
        }
        else if (position.x <= -0.4f)
        {
            Vector2 vec = new Vector2(transform.localPosition.x - 0.3f, transform.localPosition.y);
            particleCreated = Instantiate(particleEffect, vec, transform.rotation);
            Destroy(particleCreated, 3f);
        }
        else
        {
            Vector2 vec = new Vector2(transform.localPosition.x + 0.3f, transform.position.y);
            particleCreated = Instantiate(particleEffect, vec, transform.rotation);
            Destroy(particleCreated, 3f);
        }
    }

    /*
     * Trampoline animation and sound effect.
     */
    private void OnCollisionExit2D(Collision2D hit)
    {
        // walking off the last platform it stood on leaves the vessel falling, not grounded
        if (hit.gameObject.tag == "Platform" && --platformsTouched == 0)
        {
            grounded = false;
        }
        if (hit.gameObject.tag == "PlatformT")
        {
            // Leaving a trampoline plays Jump and, if the source is idle, the Jump clip.
            animator.Play("Jump");

            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Jump;
                playerSounds.Play();
            }
        }
    }

    /*
    * Sacrifing is done by turning off collider trigger, setting the new sacrificed sprites,
    * switching their size to make the look better. When sacrificed they can't be moved and they are
    * used only as platforms. They are changing the their sprite depeding of their power, like moving,
    * sliced or trampoline pltform.
    * Using the swipe detector script CPP, extrecting start, end and mid point for the slice platform detection 
    * how to generate sprites used in sacrifice packpage. 
    */
    public void SacrificePlatform()
    {
        // need points for the sliced platform to create new colliders for it
        slashCreator.SendMessage("FigureOutMinMax");
        
        // FigureOutMinMax is sent for every type before the branch; a typeOfSP outside 0 to 3
        // changes nothing else.
        if (typeOfSP == 0)
        {
            SacrificeNormal();
        }
        else if (typeOfSP == 1)
        {
            SacrificeMoving();
        }
        else if (typeOfSP == 2)
        {
            SacrificeSliced();
        }
        else if (typeOfSP == 3)
        {
            SacrificeTrampoline();
        }
        
    }

    /*
     * Most simple one is normal. Just change the few things, like animator, size, sounds, slector, collider and layer.
     * We are destroying this script, so can't be moved anymore.
     */
    private void SacrificeNormal()
    {
        animator.enabled = false;
        gameObject.transform.localScale = new Vector2(0.8f, 0.8f);
        // Kinematic bodies ignore gravity and collision pushes, so the platform stays where it was
        // sacrificed.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;             // avoid bumping when you sacrifice the platform with the player on them
        gameObject.layer = 0;
        // Layer 0 and the "Platform" tag make other characters landing on it grounded, so they can
        // jump from it.
        gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;
        // Collider size fitted to the sacrificed sprite at the new 0.8 scale.
        bCollider.size = new Vector2(1.4f, 0.67f);
        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);
        // Selection returns to the player, and ChangeJumpUI is told so.
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", player);

        // one time use
        Destroy(this);
    }

    /*
    * For the moving platform we need to display the buttons to the player.
    * What sides the platform can move, to the right or left?
    * Buttons sends answer if any button was pressed by player with this
    * script.
    */
    private void SacrificeMoving()
    {
        // Unlike the other kinds, selection reset and Destroy(this) are left to ChooseSideToMove,
        // which runs after the button is pressed.
        animator.enabled = false;
        gameObject.transform.localScale = new Vector2(0.8f, 0.8f);
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;  // avoid bumping when you sacrifice the platform with the player on them
        gameObject.layer = 0;
        gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;
        bCollider.size = new Vector2(1.4f, 0.67f);

        Vector2 vec = new Vector2(transform.position.x, transform.position.y);
        // World position to viewport (0 to 1), then to canvas units centred on the canvas: with
        // sizeDelta 1920x1080 and viewport (0.75, 0.5) the result is (0.75*1920-960, 0.5*1080-540)
        // = (480, 0), which lands on the character when the button's anchors are at the canvas
        // centre.
        Vector2 ViewportPosition = Camera.main.WorldToViewportPoint(vec);
        RectTransform CanvasRect = mainCanvas.GetComponent<RectTransform>();
        Vector2 WorldObject_ScreenPosition = new Vector2(
        ((ViewportPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)),
        ((ViewportPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));

        // The spawn position passed here is replaced two lines down by anchoredPosition.
        buttonClone = Instantiate(buttonMoving, vec, transform.rotation, mainCanvas.transform);
        RectTransform buttonPosition = buttonClone.GetComponent<RectTransform>();
        buttonPosition.anchoredPosition = WorldObject_ScreenPosition;
        // Gives the button a reference to this vessel.
        buttonClone.GetComponent<MessageSenderMovingScript>().owner = gameObject;

        playerSounds.clip = Sacrifice;
        playerSounds.Play();
    }

    /*
    * This is after buttons are clicked. Doing a comparism by number to get the respose of 
    * what human choose and then add the MPS that move this platform.
    */
    public void ChooseSideToMove(int whatSide)
    {
        // Only 5 means right; every other value moves left.
        if (whatSide == 5)
        {
            // MovingPlatformScript is added before SendMessage, because SendMessage logs an error
            // by default when no component has the method.
            gameObject.AddComponent<MovingPlatformScript>();
            gameObject.SendMessage("StartTheMovementRight");
        }
        else
        {
            gameObject.AddComponent<MovingPlatformScript>();
            gameObject.SendMessage("StartTheMovementLeft");
        }

        // turning off the selcetor
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);

        // Removing this component also stops Update from turning the indicator back on.
        Destroy(this);
    }

    /*
    * For the trampoline platform we do not chango their size because they would look a bit weird.
    * The only chnage and it is adding TrampolineAnimatorScript that has the animation that can be
    * triggered only by trampoline aka these platforms.
    */
    private void SacrificeTrampoline()
    {
        // The trampoline keeps its animator, scale and sprite, and only switches to the Trampoline
        // state.
        animator.Play("Trampoline");
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;     // avoid bumping when you sacrifice the platform with the player on them
        gameObject.layer = 0;
        // The "PlatformT" tag makes other characters bounce in OnCollisionEnter2D and play Jump
        // when they leave.
        gameObject.tag = "PlatformT";
        bCollider.size = new Vector2(1.4f, 0.67f);
        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);               // turnning off the selector
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);
        // Added so collisions still play TrampolineHit after this component is gone.
        gameObject.AddComponent<AnimateTrampolineScript>();
        Destroy(this);
    }

    /*
    * Sliced sacrifice will increase the scale, size and offset of the original normal
    * sliced sacrifice sprites. This will create them as 1 colliding box two sprites.
    */
    private void SacrificeSliced()
    {
        // no need for the animations
        animator.enabled = false;

        transform.localScale = new Vector2(0.8f, 0.8f);

        rb.isKinematic = true;
        rb.velocity = Vector2.zero;             // avoid bumping when you sacrifice the platform with the player on them

        gameObject.layer = 0;
        gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;

        // The existing collider and a newly added one become the two halves of the split platform.
        SizeAndOffsetCollider(bCollider, gameObject.AddComponent<BoxCollider2D>());

        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;

        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);

        Destroy(this);
    }

    /*
    * Geting the floats and changing them like we want.
    * That changes the size and offsetX of the colliders, trasform scale.
    * The main point they need to stay inside the max_length.
    */
    private void SizeAndOffsetCollider(BoxCollider2D leftHalf, BoxCollider2D rightHalf)
    {
        // Each box is 0.9 wide at offset ±1.3, covering local x from 0.85 to 1.75 on each side and
        // leaving -0.85 to 0.85 without a collider; at x scale 1.2 that is 1.02 to 2.1 world units
        // from the centre.
        leftHalf.size = new Vector2(0.9f, 0.67f);              // make it thiner
        leftHalf.offset = new Vector2(-1.3f, 0f);              // move it one side
        rightHalf.size = new Vector2(0.9f, 0.67f);             // make it thiner
        rightHalf.offset = new Vector2(1.3f, 0f);              // move the other one the other side
        // Adds to the 0.8 set in SacrificeSliced, giving 1.2 in x while y stays 0.8; it must run
        // after that assignment or the stretch would be overwritten.
        gameObject.transform.localScale += new Vector3(0.4f, 0f, 0f);   // stretch it a bit
    }

    /*
     * AddForce is used to make new platform bounce up. Player can't jump more than once,
     * because grounded is set to false, making the player hit twice for one input, which is bad.
     */
    private void MoveUp()
    {
        if (grounded)
        {
            animator.Play("Jump");
            // we alredy have forces applied, need to zero them out to not make new bugs
            Vector3 velocity = rb.velocity;
            // Vertical speed is zeroed before the push so the height of the jump does not depend
            // on how fast the character was falling.
            rb.velocity = new Vector3(velocity.x, 0, velocity.z);

            rb.AddForce(transform.up * 420f);
            
            grounded = false;
            
            playerSounds.clip = Jump;
            playerSounds.Play();

            // The flag is cleared only after a jump actually happens, which gives the buffering
            // seen in Update.
            playerScript.vesselJumped = false;
        }

    }
}
