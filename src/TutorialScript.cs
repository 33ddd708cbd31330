using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	//Step of the tutorial, 0 to 22
	public int tutorialCounter;

	//Vessel Buttons, handed over by MovementTutorialScript
	public Button jump;
	public Button sacrifice;

	private Animator animator;
	private Rigidbody2D playerRb;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		playerRb = GameObject.Find("PlayerTutorial").GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {
		if(jump != null && sacrifice != null)
		{
			jump.interactable = tutorialCounter == 4;
			sacrifice.interactable = tutorialCounter == 5 || tutorialCounter == 8 || tutorialCounter == 12 || tutorialCounter == 17 || tutorialCounter == 21;
		}
	}

	public void UpdateTutorialCounter()
	{
		tutorialCounter++;
	}

	//A checkpoint was reached, that section is done
	public void FadeTheHellOutOfThis(int checkPoint)
	{
		animator.Play("Fade");
		playerRb.isKinematic = false;
		UpdateTutorialCounter();
	}
}
