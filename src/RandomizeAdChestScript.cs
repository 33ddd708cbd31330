using UnityEngine;
using UnityEngine.UI;

public class RandomizeAdChestScript : MonoBehaviour
{
    //The spriteLoaded object wil store all images in. this makes it possible to use the images with a random function(loops).
    private Object[] spritesLoaded;
    //Declare all variables with the UnityEngine.Object creation that is used. 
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
    private Sprite premium;
    private Sprite winner;

    //This will count from 60 and decress by 1, used to continue the randmoaization.
    private int counter;
    //This will be osed to make the randomization loop over the soirte list
    private int imageCounter;
    //Store the image that will be used to displa the contents of the Game object that this vript is attached to.
    private Image myImage;
    //Store the text that will be used to displa the contents of the Game object that this vript is attached to.
    private Text myText;
    //Text describing the reward that was won.
    private string tempText;
    //This is the GameObject to select next in the sequence, this has been in repalce of serializefield
    private GameObject stars;
    //Audio source to play the tic audio clip
    private AudioSource myAudio;
    public AudioClip tic;
    public AudioClip rewardHere;
    //This GameObject is put in replace of sterilization to do something after the button has been clicked.
    private GameObject chest;
    //This is the tier that the prwerence refers to based on what chest has been clicked, asn deteremines what reward the player gets depending what the ads has charged.
    private int tierChosen;





    private void Awake()
    {
        //Load all the chest sprites from the resources folder.
        spritesLoaded = Resources.LoadAll("ChestImages", typeof(Sprite));
        combox1 = (Sprite)spritesLoaded[0];
        combox2 = (Sprite)spritesLoaded[1];
        combox3 = (Sprite)spritesLoaded[2];
        movingx1 = (Sprite)spritesLoaded[3];
        movingx2 = (Sprite)spritesLoaded[4];
        movingx3 = (Sprite)spritesLoaded[5];
        slicedx1 = (Sprite)spritesLoaded[6];
        slicedx2 = (Sprite)spritesLoaded[7];
        slicedx3 = (Sprite)spritesLoaded[8];
        trampolinex1 = (Sprite)spritesLoaded[9];
        trampolinex2 = (Sprite)spritesLoaded[10];
        trampolinex3 = (Sprite)spritesLoaded[11];
        vesselx1 = (Sprite)spritesLoaded[12];
        vesselx2 = (Sprite)spritesLoaded[13];
        vesselx3 = (Sprite)spritesLoaded[14];
        premium = (Sprite)spritesLoaded[15];

        //Connect the image component of the objecgt to the myImage variable and then references from the wordtext game object the text component, then references from the stars children the star image, this is to deolay when animation is complete.
        myImage = GetComponent<Image>();
        myAudio = GetComponent<AudioSource>();
        myText = transform.GetChild(0).GetComponent<Text>();
        stars = transform.GetChild(1).gameObject;

        //This is the alotted time fo the randomzation cascade
        counter = 60;
        imageCounter = 15;
    }
    void Start()
    {
        //Declaring that the text should be empty at the start.
        myText.text = string.Empty;
    }

    //This will be triggered when the ads has completed.
    void StartChestRandomization(GameObject parent)
    {
        //This will take the tuiles that contained the code for the controller of the chest and isstores the tierchosen integer stored in the controller for calling open.
        chest = parent;
        tierChosen = chest.GetComponent<ChestButtonAdScript>().tierChosen;
        Debug.Log(tierChosen);
        //The tier of the chest can be determined here.
        if (tierChosen == 1)
        {
            Tier1Reward();
        }
        else if (tierChosen == 2)
        {
            Tier2Reward();
        }
        else if (tierChosen == 3)
        {
            Tier3Reward();
        }
        //The Chestloop now calls the randomization on and off we will also call the randomoization for th tier in prefernce to this.
        ChestLoop();
    }

    //When the blver tier is selected, these conditions will be considered for the randoizatoin function.
    void Tier1Reward()
    {
        //This storm the number form te random range funcion into a float varibale becasue the percentage systems are using a percentage method and we need to return the result popstadn from zero to 99.
        float value = Random.Range(0, 100);
        //The random function now uses percentages
        if (value <= 14)
        {
            winner = vesselx1;
            tempText = "1 Extra Platform";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 1);
        }
        else if (value <= 21)
        {
            winner = vesselx2;
            tempText = "2 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 2);
        }
        else if (value <= 24)
        {
            winner = vesselx3;
            tempText = "3 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 3);
        }
        else if (value <= 39)
        {
            winner = movingx1;
            tempText = "1 Moving Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 1);
        }
        else if (value <= 46)
        {
            winner = movingx2;
            tempText = "2 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 2);
        }
        else if (value <= 49)
        {
            winner = movingx3;
            tempText = "3 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 3);
        }
        else if (value <= 64)
        {
            winner = slicedx1;
            tempText = "1 Sliced Platform";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 1);
        }
        else if (value <= 71)
        {
            winner = slicedx2;
            tempText = "2 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 2);
        }
        else if (value <= 74)
        {
            winner = slicedx3;
            tempText = "3 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 3);
        }
        else if (value <= 89)
        {
            winner = trampolinex1;
            tempText = "1 Trampoline Platform";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 1);
        }
        else if (value <= 96)
        {
            winner = trampolinex2;
            tempText = "2 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 2);
        }
        else if (value <= 99)
        {
            winner = trampolinex3;
            tempText = "3 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 3);
        }

        
    }

    void Tier2Reward()
    {
        //This storm the number form te random range funcion into a float varibale becasue the percentage systems are using a percentage method and we need to return the result popstadn from zero to 99.
        float value = Random.Range(0, 100);
        //The random function now uses percentages
        if (value <= 11)
        {
            winner = vesselx1;
            tempText = "1 Extra Platform";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 1);
        }
        else if (value <= 18)
        {
            winner = vesselx2;
            tempText = "2 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 2);
        }
        else if (value <= 21)
        {
            winner = vesselx3;
            tempText = "3 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 3);
        }
        else if (value <= 33)
        {
            winner = movingx1;
            tempText = "1 Moving Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 1);
        }
        else if (value <= 40)
        {
            winner = movingx2;
            tempText = "2 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 2);
        }
        else if (value <= 43)
        {
            winner = movingx3;
            tempText = "3 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 3);
        }
        else if (value <= 55)
        {
            winner = slicedx1;
            tempText = "1 Sliced Platform";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 1);
        }
        else if (value <= 62)
        {
            winner = slicedx2;
            tempText = "2 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 2);
        }
        else if (value <= 65)
        {
            winner = slicedx3;
            tempText = "3 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 3);
        }
        else if (value <= 77)
        {
            winner = trampolinex1;
            tempText = "1 Trampoline Platform";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 1);
        }
        else if (value <= 84)
        {
            winner = trampolinex2;
            tempText = "2 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 2);
        }
        else if (value <= 87)
        {
            winner = trampolinex3;
            tempText = "3 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 3);
        }
        else if (value <= 93)
        {
            winner = combox1;
            tempText = "1 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 1);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 1);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 1);

        }
        else if (value <= 97)
        {
            winner = combox2;
            tempText = "2 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 2);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 2);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 2);

        }
        else if (value <= 99)
        {
            winner = combox3;
            tempText = "3 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 3);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 3);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 3);
        }
    }

    void Tier3Reward()
    {
        //This storm the number form te random range funcion into a float varibale becasue the percentage systems are using a percentage method and we need to return the result popstadn from zero to 299.
        float value = Random.Range(0, 300);
        //The random function now uses percentages
        if (value <= 33)
        {
            winner = vesselx1;
            tempText = "1 Extra Platform";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 1);
        }
        else if (value <= 54)
        {
            winner = vesselx2;
            tempText = "2 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 2);
        }
        else if (value <= 63)
        {
            winner = vesselx3;
            tempText = "3 Extra Platforms";
            int tempvalue = PlayerPrefs.GetInt("ExtraVesselToUse", 0);
            PlayerPrefs.SetInt("ExtraVesselToUse", tempvalue + 3);
        }
        else if (value <= 99)
        {
            winner = movingx1;
            tempText = "1 Moving Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 1);
        }
        else if (value <= 120)
        {
            winner = movingx2;
            tempText = "2 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 2);
        }
        else if (value <= 129)
        {
            winner = movingx3;
            tempText = "3 Moving Platforms";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 3);
        }
        else if (value <= 165)
        {
            winner = slicedx1;
            tempText = "1 Sliced Platform";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 1);
        }
        else if (value <= 186)
        {
            winner = slicedx2;
            tempText = "2 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 2);
        }
        else if (value <= 195)
        {
            winner = slicedx3;
            tempText = "3 Sliced Platforms";
            int tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 3);
        }
        else if (value <= 231)
        {
            winner = trampolinex1;
            tempText = "1 Trampoline Platform";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 1);
        }
        else if (value <= 252)
        {
            winner = trampolinex2;
            tempText = "2 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 2);
        }
        else if (value <= 261)
        {
            winner = trampolinex3;
            tempText = "3 Trampoline Platforms";
            int tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 3);
        }
        else if (value <= 279)
        {
            winner = combox1;
            tempText = "1 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 1);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 1);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 1);

        }
        else if (value <= 292)
        {
            winner = combox2;
            tempText = "2 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 2);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 2);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 2);

        }
        else if (value <= 298)
        {
            winner = combox3;
            tempText = "3 Of Each Platform";
            int tempvalue = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", tempvalue + 3);
            tempvalue = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", tempvalue + 3);
            tempvalue = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", tempvalue + 3);
        }
        else if (value <= 299)
        {
            winner = premium;
            tempText = "You Are Premium!";
            PlayerPrefs.SetInt("Premium", 1);
        }
    }


    //This is the chest spinner funktion
    private void ChestLoop()
    {
        //Cycle through the sprites quickly to create a animation effect
        if (counter > 1)
        {
            myAudio.clip = tic;
            myAudio.Play();
            //Randomization
            if (imageCounter >= 0)
            {
                myImage.sprite = (Sprite)spritesLoaded[imageCounter];
                counter--;
                imageCounter--;
            }
            else
            {
                imageCounter = 14;
                myImage.sprite = (Sprite)spritesLoaded[imageCounter];
                counter--;
            }
            Invoke("ChestLoop", 1.0f/counter);
        }
        
        else
        {
            myAudio.clip = rewardHere;
            myAudio.Play();
            myImage.sprite = winner;
            myText.text = tempText;
            stars.SetActive(true);
            
        }
    }
    //This function is triggered when the player stops the chest randoizatgioon at theitr click
    public void ChestWasClicked()
    {
        //This statement will check if the randomization has finished or not and perform the right action acordingly.
        if (counter > 1)
        {
            //Now the randmoaization process is stoped and done!
            counter = 0;
        }
        else
        {
            //Return everything to normal 
            chest.SetActive(true);
            chest.GetComponent<Animator>().Play("IdleChest");
            chest.GetComponent<ChestButtonAdScript>().animating = false;
            chest.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
            // Change back the counter to the beginning values.
            counter = 60;
            imageCounter = 15;
        }



    }


}
