/*
 * Runs a spinning prize-chest animation that cycles through the 15 sprites loaded from ChestImages
 * and then lands on a fixed reward. StartChestRandomization adds 3 to each of four saved platform
 * counts in PlayerPrefs before the animation starts, so the reward is kept even if the animation
 * is skipped. ChestWasClicked first skips the spin and then closes the chest's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomizeChestTutorialScript : MonoBehaviour {

	private Object[] spritesLoaded;

	private Sprite combox1;
	private Sprite combox2;
	private Sprite combox3;

	private Sprite movingx1;
	private Sprite movingx2;
	private Sprite movingx3;

	private Sprite slicedx1;
	private Sprite slicedx2;
	private Sprite slicedx3;

	private Sprite trampolinex1;
	private Sprite trampolinex2;
	private Sprite trampolinex3;

	private Sprite vesselx1;
	private Sprite vesselx2;
	private Sprite vesselx3;

	private Sprite winner;

	private int counter;
	private int imageCounter;

	private Image myImage;
	private Text myText;
	private string tempText;



	// Use this for initialization
	void Awake () {
		// Sprites are picked by index, so the ChestImages folder must hold at least 15 sprites.
		spritesLoaded = Resources.LoadAll("ChestImages", typeof(Sprite));

		combox1 = (Sprite) spritesLoaded[0];
		combox2 = (Sprite) spritesLoaded[1];
		combox3 = (Sprite) spritesLoaded[2];

		movingx1 = (Sprite) spritesLoaded[3];
		movingx2 = (Sprite) spritesLoaded[4];
		movingx3 = (Sprite) spritesLoaded[5];

		slicedx1 = (Sprite) spritesLoaded[6];
		slicedx2 = (Sprite) spritesLoaded[7];
		slicedx3 = (Sprite) spritesLoaded[8];

		trampolinex1 = (Sprite) spritesLoaded[9];
		trampolinex2 = (Sprite) spritesLoaded[10];
		trampolinex3 = (Sprite) spritesLoaded[11];

		vesselx1 = (Sprite) spritesLoaded[12];
		vesselx2 = (Sprite) spritesLoaded[13];
		vesselx3 = (Sprite) spritesLoaded[14];

		// counter is the number of frames left in the spin and also sets its speed; imageCounter
		// is the sprite index, counting down from 14.
		counter = 60;
		imageCounter = 14;

		myImage = GetComponent<Image>();
		myText = transform.GetChild(0).GetComponent<Text>();



		
	}
	
	void Start () {
		myText.text = string.Empty;
	}

	void Update () {
		
	}

	void StartChestRandomization()
	{
		// The shown result is always the same sprite and text; only the saved counts change.
		winner = combox3;
		tempText = "3 Of Each Platform";

		int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
		PlayerPrefs.SetInt("MovingPlatformToUse", (tempvalue + 3 ));

		tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
		PlayerPrefs.SetInt("SplitPlatformToUse", (tempvalue + 3 ));

		tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
		PlayerPrefs.SetInt("TrampolinePlatformToUse", (tempvalue + 3 ));

		tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
		PlayerPrefs.SetInt("ExtraVesselToUse", (tempvalue + 3 ));

		ChestLoop();

	}

	void ChestLoop()
	{
		
		// Each step shows the next sprite, decrements counter and schedules itself after 1/counter
		// seconds. From 60 the first delay is 1/59 s, and the last, at counter 1, is a full
		// second, so the spin slows down. Once counter reaches 1 or less, the winner is shown.
		if(counter>1)
		{
			if(imageCounter >= 0)
			{
				myImage.sprite = (Sprite)spritesLoaded[imageCounter];
				counter--;
				imageCounter--;
			}else
			{
				// After index 0, the index wraps to 14 so the cycle repeats.
				imageCounter = 14;
				myImage.sprite = (Sprite)spritesLoaded[imageCounter];
				
				counter--;
			}
			Invoke("ChestLoop", 1f/counter);
			
		}else
		{
			myImage.sprite = winner;
			myText.text = tempText;
		}


	}

	public void ChestWasClicked()
	{
		// A click during the spin sets counter to 0, so the next scheduled step shows the winner
		// at once; a click after that hides the chest's parent.
		if(counter > 1)
		{
			counter = 0;
		}else
		{
			this.transform.parent.gameObject.SetActive(false);
		}
		

		
	}
}
