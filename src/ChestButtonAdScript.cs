/*
 * Plays a chest-opening effect when the chest is clicked, then hands control to a sibling reward
 * object and hides the chest. Picking a tier recolours the chest and sets how many rewarded ads
 * must be watched. ShowRewardedAd and HandleShowResult chain ads through the ad callback, counting
 * down until the chest opens. While an ad plays, the buttons are locked; they come back on skip,
 * on failure, or when no ad is ready. Awake relies on the hierarchy: parent child 0 holds the dust
 * particles, parent child 1 is the reward object, this object's first three children are overlay
 * images, and scene objects named "Open", "Tier 1", "Tier 2" and "Tier 3" must exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class ChestButtonAdScript : MonoBehaviour
{
    private GameObject rewardObject;
    public bool animating;
    private Animator animator;
    private ParticleSystem dust;
    private AudioSource myAudio;
    private int counter;
    public int tierChosen;
    //UI
    private Image chestButton;
    private Image chestOverlay1;
    private Image chestOverlay2;
    private Image chestOverlay3;
    private Button openButton;
    private Button tier1;
    private Button tier2;
    private Button tier3;

    private void Awake()
    {
        animating = false;
        // The reward object stays hidden until StartRandomization shows it.
        rewardObject = transform.parent.transform.GetChild(1).gameObject;
        rewardObject.SetActive(false);
        animator = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
        dust = transform.parent.transform.GetChild(0).GetComponent<ParticleSystem>();
        //UI
        chestButton = GetComponent<Image>();
        chestOverlay1 = transform.GetChild(0).GetComponent<Image>();
        chestOverlay2 = transform.GetChild(1).GetComponent<Image>();
        chestOverlay3 = transform.GetChild(2).GetComponent<Image>();
        openButton = GameObject.Find("Open").GetComponent<Button>();
        tier1 = GameObject.Find("Tier 1").GetComponent<Button>();
        tier2 = GameObject.Find("Tier 2").GetComponent<Button>();
        tier3 = GameObject.Find("Tier 3").GetComponent<Button>();
        // Open stays locked until a tier is picked through ChestClickedAd.
        openButton.interactable = false;
    }
    public void ChestClicked()
    {
        // A first click starts the animation and schedules the reveal after 1.5 seconds; a click
        // during the animation skips the wait.
        if (!animating) 
        {
            myAudio.Play();
            dust.Play();
            animator.Play("ChestOpen");
            animating = true;
            Invoke("StartRandomization",1.5f);
        }
        else if (animating)
        {
            // Cancelling first keeps the scheduled call from running StartRandomization a second
            // time.
            CancelInvoke("StartRandomization");
            StartRandomization();
        }

    }

    void StartRandomization()
    {
        rewardObject.SetActive(true);
        // The chest passes itself so the reward object has a reference back to it, and then the
        // chest hides itself.
        rewardObject.SendMessage("StartChestRandomization", this.gameObject);
        gameObject.SetActive(false);
    }

    public void ChestClickedAd(int tier)
    {
        tierChosen = tier;

        // If an earlier chest was already opened (this object inactive), it goes back to its idle,
        // closed state before being recoloured.
        if (!this.gameObject.activeSelf)
        {
            animator.Play("IdleChest");
            this.gameObject.SetActive(true);
            animating = false;
            rewardObject.SetActive(false);
        }

        // Tier 1 is yellow, tier 2 green, and any other value red.
        if (tier == 1)
        {
            chestButton.color = Color.yellow;
            chestOverlay1.color = Color.yellow;
            chestOverlay2.color = Color.yellow;
            chestOverlay3.color = Color.yellow;
        }
        else if (tier == 2)
        {
            chestButton.color = Color.green;
            chestOverlay1.color = Color.green;
            chestOverlay2.color = Color.green;
            chestOverlay3.color = Color.green;
        }
        else
        {
            chestButton.color = Color.red;
            chestOverlay1.color = Color.red;
            chestOverlay2.color = Color.red;
            chestOverlay3.color = Color.red;
        }
        openButton.interactable = true;
        // The tier is also the number of ads to watch, so tier 2 means two ads.
        counter = tier;
    }

    public void ShowRewardedAd()
    {
        DisableUsefulButtons();
        // An ad is shown only while the counter is 3 or less.
        if (counter <= 3)
        {
            if (Advertisement.IsReady("advertisingShop"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("advertisingShop", options);
            }
            else
            {
                // With no ad ready, the buttons come back so the player can try again.
                EnableTierButtons();
                openButton.interactable = true;
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ended Ad");
                // Trace for tier 3: counter 3 → 2 after the first ad, then 1, then 0, and at 0 the
                // chest opens.
                counter--;
                if (counter == 3)
                {ShowRewardedAd();}
                else if (counter == 2)
                {ShowRewardedAd();}
                else if (counter == 1)
                {ShowRewardedAd();}
                else if (counter == 0)
                {ChestClicked();
                // At zero the chest opens and the tier buttons come back, but Open stays locked
                // until a tier is chosen again.
                EnableTierButtons();}
                break;
            case ShowResult.Skipped:
                Debug.Log("Skipping Ad");
                // A skip leaves the counter unchanged, so pressing Open again continues with the
                // ads still owed.
                EnableTierButtons();
                openButton.interactable = true;
                break;
            case ShowResult.Failed:
                Debug.Log("No Ad");
                EnableTierButtons();
                openButton.interactable = true;
                break;
        }
    }

    void DisableUsefulButtons()
    {
        // All four buttons are locked so no new tier or ad request starts while an ad plays.
        openButton.interactable = false;
        tier1.interactable = false;
        tier2.interactable = false;
        tier3.interactable = false;
    }

    void EnableTierButtons()
    {
        // Open is not included here; each caller enables it separately where needed.
        tier1.interactable = true;
        tier2.interactable = true;
        tier3.interactable = true;
    }
}
