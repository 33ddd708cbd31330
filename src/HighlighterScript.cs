/*
 * Plays a highlight animation chosen by the tutorial step. Each frame, Update reads
 * tutorialCounter from the TutorialScript on the object named "Tutorial" and sends the matching
 * state name to this object's Animator. Steps 0–12 and 15–22 each map to one state; step 13 also
 * drives a second Animator on a spawned "ButtonsMoving(Clone)" object. Start must run before
 * Update, since both starting references are filled there.
 */
using UnityEngine;

public class HighlighterScript : MonoBehaviour {
    TutorialScript tutorialScript;
    Animator animator;
    /// <summary>
    /// Filled lazily at step 13, because the clone may not exist yet when Start runs.
    /// </summary>
    Animator buttonsMovingHighlight;

	// Use this for initialization
	void Start ()
	{
        // GameObject.Find returns only active objects, so if "Tutorial" is missing or inactive the
        // reference stays null and Update throws.
        tutorialScript = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Counter values with no branch (14, and anything below 0 or above 22) play nothing, so
        // the Animator stays in the last state it played; for example, step 14 keeps whatever step
        // 13 left showing.
        if (tutorialScript.tutorialCounter == 0)
        {
            ToggleMovement();
        }
        else if (tutorialScript.tutorialCounter == 1)
        {
            ToggleJump();
        }
        else if (tutorialScript.tutorialCounter == 2)
        {
            TogglePortal();
        }
        else if(tutorialScript.tutorialCounter == 3)
        {
            ToggleMovement();
        }
        else if (tutorialScript.tutorialCounter == 4)
        {
            ToggleJump();
        }
        else if (tutorialScript.tutorialCounter == 5)
        {
            ToggleSacrifice();
        }
        else if (tutorialScript.tutorialCounter == 6)
        {
            ToggleEVessel();
        }
        else if (tutorialScript.tutorialCounter == 7)
        {
            TogglePortal();
        }
        else if (tutorialScript.tutorialCounter == 8)
        {
            ToggleSacrifice();
        }
        else if (tutorialScript.tutorialCounter == 9)
        {
            NoHighlights();
        }
        else if(tutorialScript.tutorialCounter == 10)
        {
            ToggleMoving();
        }
        else if (tutorialScript.tutorialCounter == 11)
        {
            TogglePortal1();
        }
        else if (tutorialScript.tutorialCounter == 12)
        {
            ToggleSacrifice();
        }
        else if (tutorialScript.tutorialCounter == 13)
        {
            // The lookup happens only on the first frame of step 13, and highlighting starts on
            // the next frame once the reference is cached.
            if(buttonsMovingHighlight == null)
            {
                buttonsMovingHighlight = GameObject.Find("ButtonsMoving(Clone)").GetComponent<Animator>();
            }
            else
            {
                ToggleButtonsMoving();
                // Clears this object's own highlight so that only the moving-buttons highlight
                // shows.
                NoHighlights();
            }
        }
        else if(tutorialScript.tutorialCounter == 15)
        {
            ToggleSliced();
        }
        else if(tutorialScript.tutorialCounter == 16)
        {
            TogglePortal1();
        }
        else if (tutorialScript.tutorialCounter == 17)
        {
            ToggleSacrifice();
        }
        else if (tutorialScript.tutorialCounter == 18)
        {
            NoHighlights();
        }
        else if (tutorialScript.tutorialCounter == 19)
        {
            ToggleTrampoline();
        }
        else if (tutorialScript.tutorialCounter == 20)
        {
            TogglePortal();
        }
        else if (tutorialScript.tutorialCounter == 21)
        {
            ToggleSacrifice();
        }
        else if (tutorialScript.tutorialCounter == 22)
        {
            NoHighlights();
        }
    }

    void NoHighlights()
    {
        animator.Play("None");
    }
    void ToggleMovement()
    {
        animator.Play("Movement");
    }
    void ToggleJump()
    {
        animator.Play("Jump");
    }
    void ToggleSacrifice()
    {
        animator.Play("Sacrifice");
    }
    void ToggleEVessel()
    {
        animator.Play("ToggleVessel");
    }
    void ToggleMoving()
    {
        animator.Play("ToggleMoving");
    }
    void ToggleButtonsMoving()
    {
        buttonsMovingHighlight.Play("HighlightIt");
    }
    void ToggleSliced()
    {
        animator.Play("ToggleSliced");
    }
    void ToggleTrampoline()
    {
        animator.Play("ToggleTrampoline");
    }
    void TogglePortal()
    {
        animator.Play("Portal");
    }
    /// <summary>
    /// Plays the same "Portal" state as TogglePortal.
    /// </summary>
    void TogglePortal1()
    {
        animator.Play("Portal");
    }
}
