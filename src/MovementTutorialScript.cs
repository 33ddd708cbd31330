/*
 * Drives the player character in a tutorial scene and wires its on-screen buttons to movement,
 * jumping and tutorial progress. UI handlers set flags such as buttonDownRight or vesselJumped,
 * and Update turns the held flags into forces, but only while the Selector's whatSelected is this
 * object. Trigger zones advance TutorialScript's counter in order, and collisions handle landing,
 * bouncing, losing health and reaching checkpoints. Awake must find the UI objects by name before
 * Start finds the Selector and Portal, so all of them must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MovementTutorialScript : MonoBehaviour {

	

	/// <summary>
	/// Set true by a Platform contact and cleared by a jump or a Lost contact; it gates jumping,
	/// landing effects and the horizontal stop in Update.
	/// </summary>
	private bool grounded;
	public bool vesselJumped;
	public bool sacrificeTheVessel;

	private Rigidbody2D rb;

	private GameObject selectIndicator;

	public AudioSource playerSounds;
	public AudioClip Jump;
	public AudioClip Land;
	public AudioClip Death;
	public AudioClip LostLevel;

	private Animator animator;

	//JUMPING STUFF
	private GameObject vesselButtons; //To Flip Active On and Off
	private Image buttonImage;
	private Image jumpImage;
	private Image playerJump;

	//Buttons Pressed Images
	public Sprite notClicked;
	public Sprite rightClicked;
	public Sprite leftClicked;
	public Sprite jumpClicked;
	public Sprite jNotClicked;
	public Sprite suicideClicked;

	public Sprite playerJumped;
	public Sprite playerNotJumped;

	//Select
	private GameObject selector;
	private SelectionScript selectorScript;

	private SpawnerScript portalScript;

	//Button Movement Stuff
	public bool buttonDownLeft;
	public bool buttonDownRight;

	public Button rightMove;
	public Button leftMove;
	public Button jump;
	public Button jumpP;
	public Button sacrifice;
	public Button portal;


	//Get Tutorial Button
	private GameObject tutorial;
	private TutorialScript tutorialScript;

	//Particle Stuff
	public GameObject particleEffect;
	private GameObject particleCreated;

	// Use this for initialization
	void Awake () {
		rb = GetComponent<Rigidbody2D>();
		buttonImage = GameObject.Find("ButtonImage").GetComponent<Image>();
		playerJump = GameObject.Find("PlayerJump").GetComponent<Image>();

		vesselButtons = GameObject.Find("VesselButtons").gameObject;
		jumpImage = vesselButtons.transform.GetChild(0).GetComponent<Image>();

		// The first child is the marker shown only while this object is selected.
		selectIndicator = gameObject.transform.GetChild(0).gameObject;

		tutorial = GameObject.Find("Tutorial").gameObject;
		tutorialScript = tutorial.GetComponent<TutorialScript>();




	}
	
	void Start () {
		selector = GameObject.Find("Selector").gameObject;
		selectorScript = selector.GetComponent<SelectionScript>();

		portalScript = GameObject.Find("Portal").gameObject.GetComponent<SpawnerScript>();

		vesselJumped = false;
		animator = gameObject.GetComponent<Animator>();
		grounded = false;
		sacrificeTheVessel = false;

	


	}
	void Update () {

		// Movement only applies to the selected object; when another object is selected, only the
		// indicator is hidden.
		if(selectorScript.whatSelected == gameObject)
		{
			if(selectIndicator.activeSelf == false)
			{
				selectIndicator.SetActive(true);
				// Showing the indicator again after a deselection also clears any pending
				// sacrifice request.
				sacrificeTheVessel = false;
			}

			//added a force
			if(buttonDownRight == true)
			{
				// Force is only added below 3 units per second, which caps the speed; a held
				// button keeps its animation state even at the cap.
				if(rb.velocity.x <= 3)
				{
					rb.AddForce(new Vector2(50f,0));
				}
				animator.SetInteger("State", 0);

				

			}
			//added a force
			if(buttonDownLeft == true)
			{
				if(rb.velocity.x >= -3)
				{
					rb.AddForce(new Vector2(-50f,0));
				}
				animator.SetInteger("State", 1);
			}

			// With no button held on the ground, x velocity is zeroed so the player stops at once
			// instead of sliding; in the air, momentum is kept.
			if(buttonDownRight == false && buttonDownLeft == false && grounded == true)
			{
				Vector3 temp = rb.velocity;
				rb.velocity = new Vector3(0, temp.y, temp.z);
			}
		}else
		{
			if(selectIndicator.activeSelf == true)
			{
				selectIndicator.SetActive(false);
			}
		}

	}

	private void OnTriggerEnter2D(Collider2D hit)
	{
		// Each zone only advances the counter at its own step (0, then 1), so re-entering a zone
		// or taking them out of order does nothing.
		if(hit.gameObject.name == "PlayerMoved")
		{
			if(tutorialScript.tutorialCounter == 0)
			{
				tutorialScript.UpdateTutorialCounter();
			}		
		}
		if(hit.gameObject.name == "PlayerJumped")
		{
			if(tutorialScript.tutorialCounter == 1)
			{
				tutorialScript.UpdateTutorialCounter();
			}
			
		}
	}

	void OnCollisionEnter2D(Collision2D hit)
	{
		if(hit.gameObject.tag == "Lost")
		{
			// Health is read before HealthDeduction runs, so a value of 1 still plays Death and
			// only 0 plays LostLevel.
			if(portalScript.health>0)
			{
				playerSounds.clip = Death;
				playerSounds.Play();
			}else
			{
				playerSounds.clip = LostLevel;
				playerSounds.Play();
			}

			grounded = false;
			Debug.Log("WTF");
			portalScript.HealthDeduction();
		}

		if(hit.gameObject.tag == "Win")
		{
			// Freezing the body as kinematic stops physics from moving the player off the
			// checkpoint.
			rb.velocity = Vector2.zero;
			rb.isKinematic = true;

			ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));


			// The checkpoint is told apart by its parent's name: the first three pass steps 1 to 3
			// to the fade, and the fourth sends BeatTheTutorial with the portal's platform count.
			if(hit.gameObject.transform.parent.name == "CheckPoint")
			{
				tutorialScript.FadeTheHellOutOfThis(1);
			}else if(hit.gameObject.transform.parent.name == "CheckPoint (1)")
			{
				tutorialScript.FadeTheHellOutOfThis(2);
			}else if(hit.gameObject.transform.parent.name == "CheckPoint (2)")
			{
				tutorialScript.FadeTheHellOutOfThis(3);
			}else if(hit.gameObject.transform.parent.name == "CheckPoint (3)")
			{
				//end Tutorial SendMessage
				hit.gameObject.transform.parent.SendMessage("BeatTheTutorial", portalScript.platformsInScene);
				
			}


		}

		if(hit.gameObject.tag == "Platform")
		{
			// Particles, idle animation and the land sound only run on the first contact after
			// being airborne, so walking across joined platforms does not repeat them.
			if(grounded == false)
			{
				ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
				animator.Play("IdleRight");
				if(playerSounds.isPlaying == false)
				{
					playerSounds.clip = Land;
					playerSounds.Play();
				}
			}
			
			grounded = true;
			
		}

		// Bounce platforms push the player up by 500 units of force, but only while no sound is
		// playing; grounded is not set, so the player cannot jump from here.
		if(hit.gameObject.tag == "PlatformT")
		{
			ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));
			animator.Play("IdleRight");
			if(playerSounds.isPlaying == false)
			{
				playerSounds.clip = Land;
				playerSounds.Play();
				rb.AddForce(transform.up * 500);
			}
		}

	}

	/// <summary>
	/// position is the contact point in local space. For example, a contact at (0.1, -0.8) passes y
	/// &lt;= -0.7 and spawns dust under the feet at (x + 0.1, y - 0.6). Left contacts spawn at x -
	/// 0.3, and any other case, the right side included, spawns at x + 0.3. Each effect is
	/// destroyed after 3 seconds.
	/// </summary>
	void ParticlePlacement(Vector2 position)
	{
		
			if(position.y <= -0.7f){
				Vector2 newPosition = new Vector2(transform.position.x + position.x,transform.position.y - 0.6f);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else if(position.y >= 0.7f)
			{
				Vector2 newPosition = new Vector2(transform.position.x + position.x,transform.position.y + 0.6f);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else if(position.x <= -0.3f)
			{
				Vector2 newPosition = new Vector2(transform.position.x - 0.3f, transform.position.y + position.y);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else
			{
				Vector2 newPosition = new Vector2(transform.position.x + 0.3f, transform.position.y + position.y);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}

	}



	void OnCollisionExit2D(Collision2D hit)
	{
		// Leaving a bounce platform plays the jump animation and sound, which pairs with the push
		// added on contact.
		if(hit.gameObject.tag == "PlatformT")
		{
			animator.Play("Jump");
			playerSounds.clip = Jump;
			playerSounds.Play();
		}
	}

	public void MoveRightDown()
	{		
		// Press handlers only act while their button is interactable, but release handlers always
		// clear, so a button disabled mid-press cannot leave a flag stuck.
		if(rightMove.IsInteractable())
		{
			buttonDownRight = true;
			buttonImage.sprite = rightClicked;
		}
		
	}

	public void SacrificedVessel()
	{
		if(sacrifice.IsInteractable())
		{
			sacrificeTheVessel = true;
			jumpImage.sprite = suicideClicked;
		}
		
	}

	public void MoveRightUp()
	{
		buttonDownRight = false;
		// Left and right share one image, so releasing either one resets it to the not-clicked
		// sprite.
		buttonImage.sprite = notClicked;
	}

	public void MoveLeftDown()
	{
		if(leftMove.IsInteractable())
		{
			buttonDownLeft = true;
			buttonImage.sprite = leftClicked;
		}
		
	}

	public void MoveLeftUp()
	{
		buttonDownLeft = false;
		buttonImage.sprite = notClicked;
	}

	public void MoveUpDown()
	{
		
			if(jump.IsInteractable())
			{
				vesselJumped = true;
				jumpImage.sprite = jumpClicked;
			}
	}
	public void MoveUpUp()
	{
			vesselJumped = false;
			JumpReset();
	}



	public void JumpReset()
	{
		jumpImage.sprite = jNotClicked;
	}

	public void MoveUpPlayer()
	{
		
			// Requires grounded, and clearing grounded afterwards blocks a second jump until the
			// next Platform contact.
			if(jumpP.IsInteractable() && grounded)
			{
				playerJump.sprite = playerJumped;
				animator.Play("Jump");
				//Remove Y-Velocity
				Vector3 temp = rb.velocity;
				// Zeroing y velocity first makes every jump the same height, whatever the fall
				// speed was.
				rb.velocity = new Vector3(temp.x, 0, temp.z);
			
				rb.AddForce(transform.up * 420);
				grounded = false;

				playerSounds.clip = Jump;
                playerSounds.Play();
			}
	}

	public void MoveUpPlayerUp()
	{
			JumpResetPlayer();
	}



	public void JumpResetPlayer()
	{
		playerJump.sprite = playerNotJumped;
	}

	/// <summary>
	/// Gets the newly selected object and swaps the jump UI: vessels get the vessel button panel
	/// and players get the single jump button.
	/// </summary>
	void ChangeJumpUI(GameObject whatIsSelected)
	{
		// Fills TutorialScript's button references from children 1 and 2 of the vessel panel the
		// first time either one is missing.
		if(tutorialScript.jump == null || tutorialScript.sacrifice == null)
		{
			tutorialScript.jump = vesselButtons.transform.GetChild(1).GetComponent<Button>();
			tutorialScript.sacrifice = vesselButtons.transform.GetChild(2).GetComponent<Button>();
		}


		if(whatIsSelected.name != "PlayerTutorial")
		{
			// The vessel UI is only reset when switching from the player, so reselecting another
			// vessel keeps the current button sprite.
			if(vesselButtons.gameObject.activeSelf == false)
			{
				vesselButtons.gameObject.SetActive(true);
				playerJump.gameObject.SetActive(false);
				JumpReset();
			}
			
			
		}else
		{
			vesselButtons.gameObject.SetActive(false);
			playerJump.gameObject.SetActive(true);
			JumpResetPlayer();
		}
	}



	
}
