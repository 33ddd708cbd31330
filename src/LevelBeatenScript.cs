/*
 * Runs the level-complete screen. LevelWasBeat hides the main panel, shows the win screen and
 * starts the portal spawner, and each AnimateSPsExploding call then counts one more saved
 * platform, fills the reward bar and swaps the vessel sprites. Chest progress (current count and
 * next goal) lives in PlayerPrefs, so it carries over between levels; when the count reaches the
 * goal, the goal grows by 15, the count resets and a chest is flagged. A single touch on the win
 * screen jumps straight to the final state through NoAnimationEnd. Both endings save the scene's
 * ratio and show either the chest panel or the okay button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class LevelBeatenScript : MonoBehaviour
{
    // Containers
    Text sacrificialLeft;
    Text totalSacrificial;
    GameObject containerOfMainPanel;
    GameObject containerOfWinScreen;
    /// <summary>
    /// Platforms saved this level, as passed to LevelWasBeat; both the step path and the skip path
    /// count up to it.
    /// </summary>
    int endOfScenePlatforms;
    GameObject sacrificialLeftPanel;
    GameObject sPContainer;
    GameObject sP1;
    GameObject sP2;
    GameObject sP3;
    public Sprite fullVessel;
    public Sprite halfVessel;
    public Sprite noVessel;


    /// <summary>
    /// Saved count shown so far; it starts at 1, so the first AnimateSPsExploding call shows 2
    /// unless the level's count is 1 or less.
    /// </summary>
    int counter;
    int platformsSaved;
    /// <summary>
    /// Cached level total; FindGradualRatio loads it from PlayerPrefs only while it is still 0.
    /// </summary>
    int totalNumberOfSP;

    // Progress Bar
    Text goalForReward;
    Text currentReward;
    Image goalBar;
    int nextRewardGoal;
    /// <summary>
    /// Added to the reward goal each time a chest is earned, so a goal of 10 becomes 25.
    /// </summary>
    int NEXTREWARDADD = 15;
    /// <summary>
    /// Progress toward the next chest; it is loaded in SaviourChestFunction and redrawn every frame
    /// by Update.
    /// </summary>
    int currentNumberReward;
    /// <summary>
    /// Set on every rollover; at the end it decides between ChestWon and the okay button alone.
    /// </summary>
    bool chestWon;

    // Skip
    bool end;
    bool skip;
    /// <summary>
    /// Keeps NoAnimationEnd to one run after a skip.
    /// </summary>
    bool noAnimation;

    // Spawn Saviours
    SpawnLevelBeatScript spawnerScript;
    GameObject portalScene;
    GameObject chestPanel;
    GameObject okayButton;
   
    void Awake()
    {
        // Basic Variables
        skip = false;
        end = false;
        chestWon = false;
        counter = 1;
        platformsSaved = 0;
        noAnimation = false;

        //Find Containers
        containerOfMainPanel = GameObject.Find("ContainerOfMainPanel").gameObject;
        containerOfWinScreen = GameObject.Find("WinScreen").gameObject;
        sacrificialLeft = GameObject.Find("NumberOfSpsLeft").gameObject.GetComponent<Text>();
        totalSacrificial = GameObject.Find("TotalSps").GetComponent<Text>();
        sacrificialLeftPanel = GameObject.Find("Sps Left").gameObject;
        spawnerScript = GameObject.FindWithTag("PortalEnd").gameObject.GetComponent<SpawnLevelBeatScript>();
        // Gives the spawner a back reference to this script.
        spawnerScript.levelScript = this;
        portalScene = GameObject.Find("PortalScene").gameObject;
        sPContainer = GameObject.Find("ScoreLevel").gameObject;
        // The first three children of ScoreLevel are the vessel images; sP1 fills first and sP3
        // last.
        sP1 = sPContainer.transform.GetChild(0).gameObject;
        sP2 = sPContainer.transform.GetChild(1).gameObject;
        sP3 = sPContainer.transform.GetChild(2).gameObject;


        // Saviour Chest 
        goalForReward = GameObject.Find("RewardEnding").gameObject.GetComponent<Text>();
        currentReward = GameObject.Find("0").gameObject.GetComponent<Text>();
        goalBar = GameObject.Find("BarImage").gameObject.GetComponent<Image>();
        goalBar.fillAmount = 0;
        // Defaults to 10 when no chest goal has been saved yet.
        nextRewardGoal = PlayerPrefs.GetInt("NextChestReward", 10);
        okayButton = GameObject.Find("Okay").gameObject;
        okayButton.SetActive(false);
        chestPanel = GameObject.Find("ChestPanel").gameObject;
        chestPanel.SetActive(false);

        // Activation Variables
        sacrificialLeftPanel.SetActive(false);
        containerOfWinScreen.SetActive(false);
       
        
    }

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

        // Refreshed each frame so the number follows the increments from both animation paths.
        currentReward.text = currentNumberReward.ToString();
        if (containerOfWinScreen.activeSelf)
        {

            // Skip Function

            if (Input.touchCount == 1)
            {
               
                // Only a touch-down counts, and only before the last platform has been processed.
                if (Input.GetTouch(0).phase == TouchPhase.Began && !skip && !end)
                {
                    skip = true;
                    Debug.Log("Skip");
                    
                }
            }


            // Runs the instant finish once; noAnimation keeps later frames from repeating it.
            if (skip && !noAnimation){
                NoAnimationEnd();
                noAnimation = true;
            }
        }
    }

    public void LevelWasBeat(int platformsInScene)
    {

        // Deactivations
        containerOfMainPanel.SetActive(false);

        endOfScenePlatforms = platformsInScene;
        sacrificialLeft.text = "0";
        // Loads saved chest progress before the win screen appears, so the bar starts at the
        // stored fill.
        SaviourChestFunction();

        containerOfWinScreen.SetActive(true);
        // Hands the saved count to the spawner and sets its start flag.
        spawnerScript.savedPlatforms = endOfScenePlatforms;
        spawnerScript.start = true;

       

        totalSacrificial.text= GetTotalPlats().ToString();


    }


    public void AnimateSPsExploding()
    {
      // Step size for one platform, fixed for this call: with a goal of 10, each platform adds 0.1
      // to the bar.
      float increase = 1f / nextRewardGoal;
        Debug.Log(endOfScenePlatforms);
        Debug.Log(counter);
        // While the counter is below the level's count, each call adds one platform; the call that
        // finds them equal runs the final step instead.
        if ( counter < endOfScenePlatforms)
        {
         
           
            counter++;
            sacrificialLeft.text = counter.ToString();
            // With goal 10: at count 9 this adds 0.1 and reaches 10; on the next call the count is
            // not below the goal, so the else branch raises the goal to 25, zeroes count and bar,
            // saves both and flags a chest.
            if (currentNumberReward < nextRewardGoal)
            {
                goalBar.fillAmount += increase;
                currentNumberReward++;
                FindGradualRatio(counter);

            }
            else
            {
                nextRewardGoal += NEXTREWARDADD;
                currentNumberReward = 0;
                goalBar.fillAmount = currentNumberReward;
                PlayerPrefs.SetInt("NextChestReward", nextRewardGoal);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
                chestWon = true;
                
            }
            
        }
        else
        {
            
            sacrificialLeft.text =counter.ToString();
            // Setting end before FindGradualRatio makes it save the ratio and show the chest or
            // okay button.
            end = true;
            if (currentNumberReward < nextRewardGoal)
            {
                goalBar.fillAmount += increase;
                currentNumberReward++;
            } else
            {
                nextRewardGoal += NEXTREWARDADD;
                currentNumberReward = 0;
                
                goalBar.fillAmount = currentNumberReward;
                PlayerPrefs.SetInt("NextChestReward", nextRewardGoal);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
                chestWon = true;
                FindGradualRatio(counter);
            }

            // Rolls over a count that landed exactly on the goal in this last step.
            LastCheck();
            
            FindGradualRatio(counter);
            sacrificialLeftPanel.SetActive(true);
            portalScene.SetActive(false);
            
            
        }
         
    }

    /// <summary>
    /// Same rollover as the in-loop branch, applied only when the count equals the goal exactly.
    /// </summary>
    private void LastCheck (){
     if (currentNumberReward == nextRewardGoal )
            {
                nextRewardGoal += NEXTREWARDADD;
                currentNumberReward = 0;

                goalBar.fillAmount = currentNumberReward;
                PlayerPrefs.SetInt("NextChestReward", nextRewardGoal);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
                chestWon = true;
            }
    }

    /// <summary>
    /// Replays the remaining platforms in one frame: with counter 3 and 8 platforms, i runs from 2
    /// to 7 and the text shows 3 to 8.
    /// </summary>
    private void NoAnimationEnd()
    {
        sacrificialLeftPanel.SetActive(true);
        portalScene.SetActive(false);
        float increase = 1f / nextRewardGoal;
       
        for (int i = counter - 1; endOfScenePlatforms > i;i++){
            sacrificialLeft.text = (i+1).ToString();
            if (currentNumberReward < nextRewardGoal)
            {
                goalBar.fillAmount += increase;
                currentNumberReward++;
            } else
            {
                nextRewardGoal += NEXTREWARDADD;
                // Recomputes the step for the larger goal, so a goal of 25 adds 0.04 per platform.
                increase = 1f / nextRewardGoal;
                currentNumberReward = 0;

                goalBar.fillAmount = currentNumberReward;
                PlayerPrefs.SetInt("NextChestReward", nextRewardGoal);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
                chestWon = true;
                
            }
         
        }
        // Catches a count that finished exactly on the goal.
        if (currentNumberReward == nextRewardGoal)
            {
                nextRewardGoal += NEXTREWARDADD;
                currentNumberReward = 0;

                goalBar.fillAmount = currentNumberReward;
                PlayerPrefs.SetInt("NextChestReward", nextRewardGoal);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
                chestWon = true;
            }
        end = true;
        // Draws the final vessels from the full platform count rather than the counter.
        FindRatio(endOfScenePlatforms);

    }

    /// <summary>
    /// Picks vessel sprites from the share of the level total saved so far; once end is set it also
    /// saves the ratio and shows the chest or okay button.
    /// </summary>
    private void FindGradualRatio(int platformsInScene){
        
        
        
        if (totalNumberOfSP == 0)
        {
       
            totalNumberOfSP = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalSPs", 0);
        }
        // 7 of 10 gives 0.7, which shows full, full, half; with a total of 0, float division gives
        // Infinity (three full), or NaN for 0/0, which fails every test and lands in the last
        // branch.
        float ratio = 1f*platformsInScene / totalNumberOfSP;
        
        if (ratio >= .8f)
        {
            sP1.GetComponent<Image>().sprite = fullVessel;
            sP2.GetComponent<Image>().sprite = fullVessel;
            sP3.GetComponent<Image>().sprite = fullVessel;
        } else if (ratio >= .7f)
        {
            sP1.GetComponent<Image>().sprite = fullVessel;
            sP2.GetComponent<Image>().sprite = fullVessel;
            sP3.GetComponent<Image>().sprite =halfVessel;
        } else if (ratio >= .6f)
        {
            sP1.GetComponent<Image>().sprite = fullVessel;
            sP2.GetComponent<Image>().sprite = fullVessel;
            sP3.GetComponent<Image>().sprite = noVessel;
        } else if (ratio >= .5f)
        {
            sP1.GetComponent<Image>().sprite = fullVessel;
            sP2.GetComponent<Image>().sprite = halfVessel;
            sP3.GetComponent<Image>().sprite = noVessel;
        } else if (ratio >= .4f)
        {
            sP1.GetComponent<Image>().sprite = fullVessel;
            sP2.GetComponent<Image>().sprite = noVessel;
            sP3.GetComponent<Image>().sprite = noVessel;
        } else
        {
            sP1.GetComponent<Image>().sprite = halfVessel;
            sP2.GetComponent<Image>().sprite = noVessel;
            sP3.GetComponent<Image>().sprite = noVessel;
        }
        if (end)
        {
           
            PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name + "Ratio", ratio);
            if (chestWon)
            {
                ChestWon();
            } else
            {

                okayButton.SetActive(true);
                // Stores the count that did not reach the goal so the next level resumes from it.
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
            }
        }

        
    }
    /// <summary>
    /// Uses the same thresholds as FindGradualRatio but always reads the total fresh, always saves
    /// the ratio, and shows the chest only when both chestWon and end are set.
    /// </summary>
    private void FindRatio(int platformsInScene)
    {       int totalNumberPlats = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalSPs", 0);
        
            float ratio = 1f * platformsInScene / totalNumberPlats;

            PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name + "Ratio", ratio);
            if ( ratio >= .8f)
            {
                sP1.GetComponent<Image>().sprite = fullVessel;
                sP2.GetComponent<Image>().sprite = fullVessel;
                sP3.GetComponent<Image>().sprite = fullVessel;
            }else if ( ratio >= .7f)
            {
                sP1.GetComponent<Image>().sprite = fullVessel;
                sP2.GetComponent<Image>().sprite = fullVessel;
                sP3.GetComponent<Image>().sprite = halfVessel;
            }
            else if (ratio >= .6f)
            {
                sP1.GetComponent<Image>().sprite = fullVessel;
                sP2.GetComponent<Image>().sprite = fullVessel;
                sP3.GetComponent<Image>().sprite = noVessel;
            }
            else if (ratio >= .5f)
            {
                sP1.GetComponent<Image>().sprite = fullVessel;
                sP2.GetComponent<Image>().sprite = halfVessel;
                sP3.GetComponent<Image>().sprite = noVessel;
            }
            else if (ratio >= .4f)
            {
                sP1.GetComponent<Image>().sprite = fullVessel;
                sP2.GetComponent<Image>().sprite = noVessel;
                sP3.GetComponent<Image>().sprite = noVessel;
            }
            else
            {
                sP1.GetComponent<Image>().sprite = halfVessel;
                sP2.GetComponent<Image>().sprite = noVessel;
                sP3.GetComponent<Image>().sprite = noVessel;
             }
        Debug.Log("FindRatio Done");
            if (chestWon && end)
            {
                ChestWon();
            } else
            {

                okayButton.SetActive(true);
                PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
            }
          
         

    }

    void SaviourChestFunction()
    {

        currentNumberReward = PlayerPrefs.GetInt("PlayerChestReward", 0);
        goalForReward.text = nextRewardGoal.ToString ();
      if (currentNumberReward != 0)
        {
            float increase = 1f / nextRewardGoal;
            // With 4 saved toward a goal of 10, the bar starts at 0.4.
            goalBar.fillAmount = currentNumberReward * increase;
        }
        
        
        


    }

    /// <summary>
    /// Shows the chest panel and okay button; by now the goal text shows the already raised goal.
    /// </summary>
    void ChestWon()
    {
        chestPanel.SetActive(true);
        okayButton.SetActive(true);
        goalForReward.text = nextRewardGoal.ToString();
        PlayerPrefs.SetInt("PlayerChestReward", currentNumberReward);
        
    } 

    int GetTotalPlats()
    {
        int level;
        string sceneName = SceneManager.GetActiveScene().name;
        
        // Drops the first five characters of the scene name and parses the rest, so Level12 gives
        // 12; text that fails to parse yields 0, and a name shorter than five characters makes
        // Substring throw.
        string sceneNameNumber = sceneName.Substring(5);

        int.TryParse(sceneNameNumber, out level);

        return PlayerPrefs.GetInt("Level"+ level.ToString( ) + "TotalSPs", 0);
    }

  
}
