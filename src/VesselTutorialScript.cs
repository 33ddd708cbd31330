/*
 * Controls the tutorial's selectable vessel and turns it into one of four platforms when it is
 * sacrificed. Every frame it reads the input flags set on MovementTutorialScript to move and jump.
 * It advances or rewinds TutorialScript's step counter as the vessel reaches trigger zones, dies
 * or is sacrificed. Start picks the sprite, animator and platform sprite from typeOfSP, and
 * SacrificePlatform then dispatches to a conversion that freezes the body, retags and re-layers
 * it, hands selection back to the player and removes this component. The moving kind takes two
 * steps: SacrificeMoving spawns a direction button, and ChooseSideToMove completes the conversion.
 */
using UnityEngine;

public class VesselTutorialScript : MonoBehaviour
{
    bool grounded;
    int platformsTouched;
    Rigidbody2D rb;
    SpriteRenderer sr;
    BoxCollider2D bCollider;
    public AudioSource playerSounds;
    public AudioClip Jump;
    public AudioClip Land;
    public AudioClip Death;
    public AudioClip Sacrifice;
    Animator animator;
    public RuntimeAnimatorController normal;
    public RuntimeAnimatorController moving;
    public RuntimeAnimatorController sliced;
    public RuntimeAnimatorController trampoline;
    //TYPE OF SPRITES
    public Sprite sacrificedPlatform;
    public Sprite sacrificedNormal;
    public Sprite sacrificedMoving;
    public Sprite sacrificedSliced;
    public Sprite sacrificedTrampoline;
    public Sprite normalSprite;
    public Sprite movingSprite;
    public Sprite slicedSprite;
    public Sprite trampolineSprite;
    //GAMEOBJECTS//SCRIPTS
    GameObject selector;
    SelectionScript selectorScript;
    GameObject tutorial;
    TutorialScript tutorialScript;
    //PLATFORM//SELECTIONINFO
    public int typeOfSP;
    bool pause;

    public GameObject buttonMoving;
    GameObject buttonClone;
    GameObject mainCanvas;
    GameObject player;
    MovementTutorialScript playerScript;
    public GameObject portalGameObject;
    SpawnerScript portalScript;

    /// <summary>
    /// Guards against converting twice while the player's sacrifice flag stays set.
    /// </summary>
    bool sacrificed;
    GameObject selectIndicator;

    public GameObject particleEffect;
    GameObject particleCreated;
    public GameObject slashCreator;

    void Awake()
    {
        pause = false;
        tutorial = GameObject.Find("Tutorial").gameObject;
        tutorialScript = tutorial.GetComponent<TutorialScript>();
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        bCollider = GetComponent<BoxCollider2D>();
        // The first child is taken as the selection marker, shown every frame until a conversion
        // hides it.
        selectIndicator = this.gameObject.transform.GetChild(0).gameObject;
        sacrificed = false;
    }

    void Start()
    {
        selector = GameObject.Find("Selector").gameObject;
        selectorScript = selector.GetComponent<SelectionScript>();
        player = GameObject.Find("PlayerTutorial").gameObject;
        playerScript = player.GetComponent<MovementTutorialScript>();
        portalScript = GameObject.Find("Portal").gameObject.GetComponent<SpawnerScript>();
        animator = GetComponent<Animator>();
        mainCanvas = GameObject.Find("CanvasButton");
        grounded = false;
        // sacrificedPlatform is overwritten in every branch with the sprite for this kind, so the
        // value set in the inspector is never used.
        if(typeOfSP == 1 )
        {//MOVING
            sacrificedPlatform = sacrificedMoving;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = movingSprite;
            animator.runtimeAnimatorController = moving;
        }
        else if( typeOfSP == 2)
        {
            sacrificedPlatform = sacrificedSliced;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = slicedSprite;
            animator.runtimeAnimatorController = sliced;
        }
        else if( typeOfSP == 3)
        {
            sacrificedPlatform = sacrificedTrampoline;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = trampolineSprite;
            animator.runtimeAnimatorController = trampoline;
        }
        else
        {//NORMAL
            sacrificedPlatform = sacrificedNormal;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = normalSprite;
            animator.runtimeAnimatorController = normal;
        }
        
    }

	void Update()
    {
        if (!selectIndicator.activeSelf)
        {
            selectIndicator.SetActive(true);
        }
        // Force is only added while speed in that direction is at most 3, so this limits
        // acceleration rather than clamping speed, and one push can carry it a little past 3.
        if(playerScript.buttonDownRight)
        {
            if(rb.velocity.x <= 3)
            {
                rb.AddForce(new Vector2(50, 0));
            }
        }
        if(playerScript.buttonDownLeft)
        {
            if(rb.velocity.x >= -3)
            {
                rb.AddForce(new Vector2(-50, 0));
            }
        }
        // With no direction held and the vessel grounded, horizontal speed is zeroed so it stops
        // dead instead of sliding.
        if( !playerScript.buttonDownLeft && !playerScript.buttonDownRight && grounded)
        {
            Vector3 velocity = rb.velocity;
            rb.velocity = new Vector3(0, velocity.y, velocity.z);
        }

        // MoveUp clears vesselJumped only when grounded, so a press made in the air stays pending
        // and fires on the next landing.
        if (playerScript.vesselJumped)
        {
            MoveUp();
        }
        if(playerScript.sacrificeTheVessel && !sacrificed)
        {
            SacrificePlatform();
            sacrificed = true;
        }
	}

    void OnTriggerEnter2D(Collider2D hit)
    {
        // Trigger zones advance the tutorial only at the step that expects them, so re-entering a
        // zone later does nothing.
        if(hit.gameObject.name == "VesselMoved" && tutorialScript.tutorialCounter == 3)
        {
            tutorialScript.UpdateTutorialCounter();
        }
        if (hit.gameObject.name == "VesselJumped" && tutorialScript.tutorialCounter == 4)
        {
            tutorialScript.UpdateTutorialCounter();
        }
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.gameObject.tag == "Lost")
        {
            playerSounds.clip = Death;
            playerSounds.Play();
            // Selection returns to the player and the tutorial steps back two, then the vessel is
            // removed after 0.15 seconds.
            selectorScript.whatSelected = player;
            GameObject.Find("Tutorial").GetComponent<TutorialScript>().tutorialCounter -= 2;
            Destroy(this.gameObject, 0.15f);
        }
        if (hit.gameObject.tag == "Platform")
        {
            // The contact point is converted to local space so ParticlePlacement can tell which
            // face was hit.
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
            animator.Play("Idle");
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
            }
            platformsTouched++;
            grounded = true;
        }
        else if( hit.gameObject.tag == "PlatformT")
        {
            ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
            animator.Play("Idle");
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Land;
                playerSounds.Play();
            }
            // A trampoline contact pushes the vessel up with force 500 and leaves grounded as it
            // was, so MoveUp still needs a Platform landing.
            rb.AddForce(transform.up * 500);
            
        }
    }

    /// <summary>
    /// Picks the touched face from the local contact point, testing bottom, top, left, then right,
    /// so corners count as bottom or top; local (0.5, -0.45) is bottom. A dust effect is placed 0.3
    /// units toward that face and removed after 3 seconds.
    /// </summary>
    void ParticlePlacement(Vector2 position)
    {
        if (position.y <= -0.4f) //Bottom
        {
            Vector2 particlePos = new Vector2(transform.localPosition.x, transform.localPosition.y-0.3f);
            particleCreated = Instantiate(particleEffect, particlePos, transform.rotation);
            Destroy(particleCreated, 3);
        }
        else if (position.y >= 0.4f)
        {
            Vector2 particlePos = new Vector2(transform.localPosition.x, transform.localPosition.y+0.3f);
            particleCreated = Instantiate(particleEffect, particlePos, transform.rotation);
            Destroy(particleCreated, 3);
            
        }
        else if (position.x <= -0.4f)
        {
            Vector2 particlePos = new Vector2(transform.localPosition.x-0.3f, transform.localPosition.y);
            particleCreated = Instantiate(particleEffect, particlePos, transform.rotation);
            Destroy(particleCreated, 3);
        }
        else//Right
        {
            Vector2 particlePos = new Vector2(transform.localPosition.x+0.3f, transform.position.y);
            particleCreated = Instantiate(particleEffect, particlePos, transform.rotation);
            Destroy(particleCreated, 3);
        }
       
    }

    /// <summary>
    /// Leaving a trampoline plays the jump animation, and its sound only if nothing else is
    /// playing.
    /// </summary>
    void OnCollisionExit2D(Collision2D hit)
    {
        // Walking off the last platform it stood on leaves the vessel falling, not grounded.
        if( hit.gameObject.tag == "Platform" && --platformsTouched == 0)
        {
            grounded = false;
        }
        if( hit.gameObject.tag == "PlatformT")
        {
            animator.Play("Jump");
            if (!playerSounds.isPlaying)
            {
                playerSounds.clip = Jump;
                playerSounds.Play();
            }
        }
    }

    /******************
     * SACRIFICING PLATFORM
     ******************/

    public void SacrificePlatform()
    {
        // These are the tutorial steps that a sacrifice completes; at any other step sacrificing
        // still converts the vessel but leaves the counter alone.
        if(tutorialScript.tutorialCounter == 5 || tutorialScript.tutorialCounter == 8 || tutorialScript.tutorialCounter == 12 || tutorialScript.tutorialCounter == 17 || tutorialScript.tutorialCounter == 21)
        {
            tutorialScript.UpdateTutorialCounter();
        }
        slashCreator.SendMessage("FigureOutMinMax");
        if(typeOfSP == 0)
        {
            SacrificeNormal();
        }
        else if(typeOfSP == 1)
        {
            SacrificeMoving();
        }
        else if( typeOfSP == 2)
        {
            SacrificeSliced();
        }
        else if(typeOfSP == 3)
        {
            SacrificeTrampoline();
        }
    }

    void SacrificeNormal()
    {
        
        animator.enabled = false;
        // Kinematic with zero velocity keeps the platform fixed where it was sacrificed, and the
        // Platform tag lets vessels count it as ground.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        this.gameObject.layer = LayerMask.NameToLayer("PlatformTutorial");
        this.gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;
        bCollider.size = new Vector2(1.4f, 0.67f);
        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", player);
        // Only this component is destroyed; the object stays in the scene as the platform.
        Destroy(this);
    }

    void SacrificeMoving()
    {
        //Setting up vessel
        /*******************/
        animator.enabled = false;
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        this.gameObject.layer = LayerMask.NameToLayer("PlatformTutorial");
        this.gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;
        bCollider.size = new Vector2(1.4f, 0.67f);
        /*******************/

        //Position of vessel for buttons
        Vector2 vesselPosition = new Vector2(transform.position.x, transform.position.y);
        // Viewport coordinates run 0 to 1, so scaling by canvas size and subtracting half gives a
        // position from the canvas centre: x 0.75 on an 800-wide canvas gives 600 - 400 = 200.
        Vector2 screenPoint = Camera.main.WorldToViewportPoint(vesselPosition);

        //Size of Canvas
        RectTransform canvasInfo = mainCanvas.GetComponent<RectTransform>();

        //Actual position of button
        Vector2 buttonPos = new Vector2(((screenPoint.x * canvasInfo.sizeDelta.x) - (canvasInfo.sizeDelta.x * 0.5f)),((screenPoint.y * canvasInfo.sizeDelta.y) - (canvasInfo.sizeDelta.y * 0.5f)));

        //Spawn Buttons
        buttonClone = Instantiate(buttonMoving, vesselPosition, transform.rotation, mainCanvas.transform);
        RectTransform buttonCloneRT = buttonClone.GetComponent<RectTransform>();
        buttonCloneRT.anchoredPosition = buttonPos;
        // The button gets this object as owner, and the script, selection and indicator stay as
        // they are until ChooseSideToMove runs.
        buttonClone.GetComponent<MessageSenderMovingScript>().owner = this.gameObject;
 
        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        
    }

    public void ChooseSideToMove(int whatSide)
    {
        // Direction code 5 starts movement to the right and every other value goes left; the
        // counter is advanced on every call, whatever the current step.
        if(whatSide == 5)
        {
            this.gameObject.AddComponent<MovingPlatformScript>();
            this.gameObject.SendMessage("StartTheMovementRight");
        }
        else
        {
            this.gameObject.AddComponent<MovingPlatformScript>();
            this.gameObject.SendMessage("StartTheMovementLeft");
        }
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;
        tutorial.GetComponent<TutorialScript>().UpdateTutorialCounter();
        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);
        Destroy(this);
        
    }

    void SacrificeTrampoline()
    {
        // The animator stays enabled for the Trampoline clip, so the sprite is not swapped, and
        // the PlatformT tag is what makes vessels bounce off it.
        animator.Play("Trampoline");
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        this.gameObject.layer = LayerMask.NameToLayer("PlatformTutorial");
        this.gameObject.tag = "PlatformT";
        bCollider.size = new Vector2(1.4f, 0.67f);
        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);
        this.gameObject.AddComponent<AnimateTrampolineScript>();
        Destroy(this);
    }

    void SacrificeSliced()
    {
        
        animator.enabled = false;
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        this.gameObject.layer = LayerMask.NameToLayer("PlatformTutorial");
        this.gameObject.tag = "Platform";
        sr.sprite = sacrificedPlatform;

        // The original collider and a newly added one become the two halves of the split platform.
        SizeAndOffsetCollider(bCollider, this.gameObject.AddComponent<BoxCollider2D>());

        playerSounds.clip = Sacrifice;
        playerSounds.Play();
        selectIndicator.SetActive(false);
        selectorScript.whatSelected = player;
        player.SendMessage("ChangeJumpUI", selectorScript.whatSelected);
        Destroy(this);
    }

    /// <summary>
    /// Makes two 0.9-wide boxes centred at -1.3 and +1.3 in local space, each spanning 0.85 to 1.75
    /// from centre and leaving a gap from -0.85 to 0.85. Widening scale x by 0.4 stretches those
    /// offsets too, so going from scale 1 to 1.4 puts the halves about 1.82 units from centre.
    /// </summary>
    void SizeAndOffsetCollider(BoxCollider2D leftHalf, BoxCollider2D rightHalf)
    {
        leftHalf.size = new Vector2(0.9f, 0.67f);
        leftHalf.offset = new Vector2(-1.3f, 0);
        rightHalf.size = new Vector2(0.9f, 0.67f);
        rightHalf.offset = new Vector2(1.3f, 0);
        this.gameObject.transform.localScale = this.gameObject.transform.localScale + new Vector3(0.4f, 0, 0);
    }


    void MoveUp()
    {
        if (grounded)
        {
            animator.Play("Jump");
            Vector3 velocity = rb.velocity;
            // Vertical speed is zeroed before the 420 push so jump height does not depend on
            // whether the vessel was falling.
            rb.velocity = new Vector3(velocity.x, 0, velocity.z);
            rb.AddForce(transform.up * 420);
            grounded = false;
            playerSounds.clip = Jump;
            playerSounds.Play();
            playerScript.vesselJumped = false;
            
        }
    }

}
