/*
 * Plays scripted silhouette demos of the tutorial's moves, driven each frame by TutorialScript's
 * tutorialCounter. Awake reads the object's name to mark it as the player or as one of five vessel
 * types and to pick its platform sprite, and Start fetches components and the Tutorial object.
 * Update then runs the routine for the current step: pacing, jumping, looping drops from a portal,
 * a brief sacrifice into a platform, a permanent one, or running to a checkpoint and rewinding.
 * Collisions and trigger exits set the shared grounded and movingRight flags, which those routines
 * read.
 */
using UnityEngine;

public class SilhouetteMovementScript : MonoBehaviour {

	
	private Rigidbody2D rb;

	/// <summary>
	/// Direction for the scripted walk; Blocker contacts and marker trigger exits flip it.
	/// </summary>
	private bool movingRight;

	//Jumping
	private bool grounded;
	/// <summary>
	/// Marks that a portal drop is already scheduled, so Update does not schedule another each
	/// frame.
	/// </summary>
	private bool ported;
	private Animator animator;

	//Sacrifice
	private bool player;
	private TutorialScript tutorialScript;
	private SpriteRenderer sr;
	private Sprite sacrificedPlatform; //To Change Based on Which prefab to use
	public Sprite normalSacrifice;
	public Sprite movingSacrifice;
	public Sprite slicedSacrifice;
	public Sprite trampolineSacrifice;

	private Sprite mySprite;
	private BoxCollider2D bCollider;
	private GameObject selectIndicator;

	//Object Type
	private int typeVessel; //0 = V, 1 = EV, 2 = MV, 3 = SV, 4 = TV

	/// <summary>
	/// Vector2.zero means not yet recorded; the player records it on the first frame of step 9 and
	/// returns there on Rewind.
	/// </summary>
	private Vector2 startingPosition;

	//Particle Stuff
	public GameObject particleEffect;
	private GameObject particleCreated;

	// Use this for initialization
	void Awake () {
		// Classification runs in Awake so the type and sprites are set before any Update reads
		// them.
		CheckWhatGameObject();

	}

	void Start()
	{
		GetComponentsInScene();


	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log(tutorialScript.tutorialCounter + " / " + movingRight + " / " + grounded);
		if(player == true)
		{

			// The player silhouette only acts on steps 0, 1 and 9; vessel branches below also
			// require a matching type.
			if(tutorialScript.tutorialCounter == 0)
			{
				TeachingMovement();
				
			}else if(tutorialScript.tutorialCounter == 1)
			{
				TeachingMovement();

				
				TeachingJump();
				
			}else if(tutorialScript.tutorialCounter == 9)
			{
				if(startingPosition == Vector2.zero)
				{
					startingPosition = transform.position;
				}
				TeachingCheckPoint();
			}

		}else if(tutorialScript.tutorialCounter == 2 && typeVessel == 0)
		{

			// At a portal step, once the vessel lands, a reset is scheduled after 1 s that lifts
			// it back to y = 2.6, so it drops repeatedly. The following step cancels any pending
			// reset.
			if(grounded == true && ported == false)
			{
				Invoke("DelayRePortal", 1f);
				movingRight = true;
				ported = true;
			}
			

		}else if(tutorialScript.tutorialCounter == 3 && typeVessel == 0)
		{
			CancelInvoke("DelayRePortal");
			TeachingMovementVessel();
			
		}else if(tutorialScript.tutorialCounter == 4 && typeVessel == 0)
		{
			TeachingMovementVessel();
			TeachingJumpVessel();
		}else if(tutorialScript.tutorialCounter == 5 && typeVessel == 0)
		{
			// The vessel is stopped first, and TeachingSacrifice clears grounded, so each landing
			// starts only one sacrifice cycle.
			if(grounded == true)
			{
				rb.velocity = Vector2.zero;
			TeachingSacrifice();
			}
			
		}else if(tutorialScript.tutorialCounter == 6 && typeVessel == 0)
		{
			PermanentSacrifice();

		}else if(tutorialScript.tutorialCounter == 7 && typeVessel == 1)
		{
			if(grounded == true && ported == false)
			{
				Invoke("DelayRePortal", 1f);
				movingRight = true;
				ported = true;
			}
		}else if(tutorialScript.tutorialCounter == 8 && typeVessel == 1)
		{
			CancelInvoke("DelayRePortal");
			if(grounded == true)
			{
				rb.velocity = Vector2.zero;
				
				TeachingSacrifice();
			}
			
		}else if(tutorialScript.tutorialCounter == 9 && typeVessel == 1)
		{
			PermanentSacrifice();

		}else if(tutorialScript.tutorialCounter == 11 && typeVessel == 2)
		{

			if(grounded == true && ported == false)
			{
				Invoke("DelayRePortal", 1f);
				movingRight = true;
				ported = true;
			}

		}else if(tutorialScript.tutorialCounter == 12 && typeVessel == 2)
		{
			CancelInvoke("DelayRePortal");
		}else if(tutorialScript.tutorialCounter == 15 && typeVessel == 3)
		{
			if(grounded == true && ported == false)
			{
				Invoke("DelayRePortal", 1f);
				movingRight = true;
				ported = true;
			}
		}else if(tutorialScript.tutorialCounter == 16 && typeVessel == 3)
		{
			CancelInvoke("DelayRePortal");
		}else if(tutorialScript.tutorialCounter == 20 && typeVessel == 4)
		{
			if(grounded == true && ported == false)
			{
				Invoke("DelayRePortal", 1f);
				movingRight = true;
				ported = true;
			}
		}else if(tutorialScript.tutorialCounter == 21 && typeVessel == 4)
		{
			CancelInvoke("DelayRePortal");
		}

	}

	/// <summary>
	/// Names outside the six listed leave typeVessel at 0 and the sacrifice sprite unset.
	/// </summary>
	void CheckWhatGameObject()
	{
		if(this.gameObject.name == "PlayerSilhouette")
		{
			player = true;
		}else
		{
			player = false;

			if(this.gameObject.name == "VesselSilhouette")
			{
				typeVessel = 0;
				sacrificedPlatform = normalSacrifice;
			}else if(this.gameObject.name == "EVesselSilhouette")
			{
				typeVessel = 1;
				sacrificedPlatform = normalSacrifice;
			}else if(this.gameObject.name == "MVesselSilhouette")
			{
				typeVessel = 2;
				sacrificedPlatform = movingSacrifice;
			}else if(this.gameObject.name == "SVesselSilhouette")
			{
				typeVessel = 3;
				sacrificedPlatform = slicedSacrifice;
			}else if(this.gameObject.name == "TVesselSilhouette")
			{
				typeVessel = 4;
				sacrificedPlatform = trampolineSacrifice;
			}

			// Keeps the normal sprite so UnSacrificeIt can restore it.
			mySprite = GetComponent<SpriteRenderer>().sprite;
		}
	}

	void GetComponentsInScene()
	{
		rb = GetComponent<Rigidbody2D>();

		animator = GetComponent<Animator>();
		tutorialScript = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
		sr = GetComponent<SpriteRenderer>();
		bCollider = GetComponent<BoxCollider2D>();

		selectIndicator = gameObject.transform.GetChild(0).gameObject;

		InitializeBooleans();
	}

	void InitializeBooleans()
	{
		movingRight = true;
		grounded = false;
		ported = false;
	}
	void DelayRePortal()
	{
		grounded = false;
		ported = false;
		// Only y is reset, so the drop repeats at the same x.
		gameObject.transform.position = new Vector2(gameObject.transform.position.x, 2.6f);
	}
	void TeachingCheckPoint()
	{
		// Runs right at a fixed 3 units per second and jumps 0.2 s after each landing.
		rb.velocity = new Vector2(3, rb.velocity.y);
		animator.SetInteger("State", 0);
		if(grounded == true)
		{
			
			Invoke("JumpIt", 0.2f);
			grounded = false;
		}
	}

	void Rewind()
	{
		// Cancelling the pending jump and setting grounded makes the run restart cleanly from the
		// recorded start.
		CancelInvoke("JumpIt");
		grounded = true;
		animator.SetInteger("State", 0);
		transform.position = startingPosition;
	}

	void TeachingMovementVessel()
	{
		// Vessels only set velocity; unlike TeachingMovement, they leave the animation state
		// unchanged.
		if(movingRight == true)
		{
			rb.velocity = new Vector2(3, rb.velocity.y);
			
		}else
		{
			rb.velocity = new Vector2(-3, rb.velocity.y);
			
		}
	}

	void TeachingMovement()
	{
		if(movingRight == true)
		{
			rb.velocity = new Vector2(3, rb.velocity.y);
			if(animator.GetInteger("State") != 0)
			{
				animator.SetInteger("State", 0);
			}	
		}else
		{
			rb.velocity = new Vector2(-3, rb.velocity.y);
			if(animator.GetInteger("State") != 1)
			{
				animator.SetInteger("State", 1);
			}		
		}

	}

	void TeachingJumpVessel()
	{
		if(movingRight == true && grounded == true)
		{
			grounded = false;
			JumpItVessel();
		}
	}

	/// <summary>
	/// Waits 1 s before jumping, and only when moving right; clearing grounded first stops the
	/// invoke from being queued again each frame.
	/// </summary>
	void TeachingJump()
	{
		if(movingRight == true && grounded == true)
		{
			grounded = false;
			Invoke("JumpIt", 1);
		}

	}

	/// <summary>
	/// Teleports the vessel to its fixed demo spot, jumps and turns into a platform mid-air: after
	/// 0.2 s for the basic vessel and 0.5 s for the extra one.
	/// </summary>
	void TeachingSacrifice()
	{
		if(typeVessel == 0)
		{
			transform.position = new Vector2(3f,-2.4f);
			Invoke("SacrificeIt", 0.2f);
		}else if(typeVessel == 1)
		{
			transform.position = new Vector2(5.5f,-2.4f);
			Invoke("SacrificeIt", 0.5f);
		}
		JumpItVessel();

		grounded = false;
	}


	void JumpItVessel()
	{
		rb.AddForce(transform.up * 420);
	}

	void JumpIt()
	{
		animator.Play("Jump");
		rb.AddForce(transform.up * 420);
		// Also cancels any other pending JumpIt call, so queued jumps do not add up.
		CancelInvoke("JumpIt");
	}

	void SacrificeIt()
	{
		animator.enabled = false;
		rb.isKinematic = true;
		rb.velocity = Vector2.zero;
		sr.sprite = sacrificedPlatform;
		// Platform form: the physics is frozen, the collider is widened to 1.4 by 0.67 and the
		// indicator is hidden; UnSacrificeIt undoes all of it 0.6 s later.
		bCollider.size = new Vector2(1.4f, 0.67f);
		selectIndicator.SetActive(false);

		Invoke("UnSacrificeIt", 0.6f);
	}

	void PermanentSacrifice()
	{
		
		if(typeVessel == 0)
		{
			transform.position = new Vector2(3f,-1.5f);
		}else if(typeVessel == 1)
		{
			transform.position = new Vector2(5.5f,-0.2f);
		}
		animator.Play("Idle");
		animator.enabled = false;
		rb.isKinematic = true;
		rb.velocity = Vector2.zero;
		sr.sprite = sacrificedPlatform;
		bCollider.size = new Vector2(1.4f, 0.67f);
		selectIndicator.SetActive(false);

		// Removes only this component, so the object stays as a frozen platform and Update no
		// longer runs for it.
		Destroy(this);
	}

	void UnSacrificeIt()
	{
		animator.enabled = true;
		rb.isKinematic = false;
		// A small downward velocity starts the fall again after the body stops being kinematic.
		rb.velocity = Vector2.down;
		sr.sprite = mySprite;
		bCollider.size = new Vector2(0.8f, 0.8f);
		selectIndicator.SetActive(true);
	}







	void OnCollisionEnter2D(Collision2D hit)
	{
		if(hit.gameObject.tag == "Platform")
		{

			ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));

			grounded = true;
			// Only vessels play Idle on landing; the player keeps its walk state.
			if(player == false)
			{
				animator.Play("Idle");
			}
		}
		else if(hit.gameObject.name == "Blocker")
		{

			ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));

			// Hitting the Blocker always turns the silhouette left.
			movingRight = false;
		}
		else if(hit.gameObject.tag == "Win")
		{

			ParticlePlacement(transform.InverseTransformPoint(hit.contacts[0].point));

			if(player == true)
			{
				// A player reaching the checkpoint is sent back to start so the demo loops.
				Rewind();
			}
		}
		else if(hit.gameObject.name == "VesselSilhouette" || hit.gameObject.name == "EVesselSilhouette")
		{
			// Landing on a vessel counts as ground, so a silhouette can jump off a sacrificed
			// vessel.
			grounded = true;
		}
	}

	void ParticlePlacement(Vector2 position)
	{
		// Vessels use ±0.4 thresholds and spawn 0.3 from their local position; the player branch
		// matches the player script, with ±0.7 and ±0.3 thresholds and 0.6 or 0.3 offsets.
		if(player == false)
		{
			if(position.y <= -0.4f){
				Vector2 newPosition = new Vector2(transform.localPosition.x,transform.localPosition.y - 0.3f);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else if(position.y >= 0.4f)
			{
				Vector2 newPosition = new Vector2(transform.localPosition.x,transform.localPosition.y + 0.3f);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else if(position.x <= -0.4f)
			{
				Vector2 newPosition = new Vector2(transform.localPosition.x - 0.3f, transform.localPosition.y);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}else
			{
				Vector2 newPosition = new Vector2(transform.localPosition.x + 0.3f, transform.position.y);
				particleCreated = Instantiate(particleEffect, newPosition, transform.rotation);
				Destroy(particleCreated, 3f);
			}
		}else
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
		

	}



	void OnTriggerExit2D(Collider2D hit)
	{
		// At step 0, each exit from the movement marker reverses direction, so the player paces
		// back and forth. At step 1, leaving the jump marker turns it left and leaving the
		// movement marker turns it right. Steps 3 and 4 do the same with the vessel markers.
		if(tutorialScript.tutorialCounter == 0)
		{
			if(hit.gameObject.name == "PlayerMoved")
			{
				if(movingRight == true)
				{
					movingRight = false;
				}else
				{
					movingRight = true;
				}
			}
		}else if(tutorialScript.tutorialCounter == 1)
		{
			if(hit.gameObject.name == "PlayerJumped")
			{
				movingRight = false;
			}
			if(hit.gameObject.name == "PlayerMoved")
			{
				movingRight = true;
			}
		}else if(tutorialScript.tutorialCounter == 3)
		{
			if(hit.gameObject.name == "VesselMoved")
			{
				if(movingRight == true)
				{
					movingRight = false;
				}else
				{
					movingRight = true;
				}
			}
		}else if(tutorialScript.tutorialCounter == 4)
		{
			if(hit.gameObject.name == "VesselJumped")
			{
				movingRight = false;
			}
			if(hit.gameObject.name == "VesselMoved")
			{
				movingRight = true;
			}
		}
		
		


			
	}

}
