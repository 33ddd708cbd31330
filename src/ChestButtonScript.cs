/*
 * Opens a reward chest on click: the first click plays sound, dust and the open animation, then
 * after 1.5 seconds reveals the reward object, sends it StartChestRandomization and hides the
 * chest button.
 */
using UnityEngine;

public class ChestButtonScript : MonoBehaviour
{
    GameObject rewardObject;
    bool animating;
    Animator animator;
    ParticleSystem dust;
    AudioSource myAudio;

    void Awake()
    {
        animating = false;
        // The parent's third child is the reward and its first child the dust effect, so sibling
        // order matters.
        rewardObject = transform.parent.transform.GetChild(2).gameObject;
        rewardObject.SetActive(false);
        animator = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
        dust = transform.parent.transform.GetChild(0).GetComponent<ParticleSystem>();
    }

    public void ChestClicked()
    {
        if (!animating)
        {
            myAudio.Play();
            dust.Play();
            animator.Play("ChestOpen");
            animating = true;
            Invoke("StartRandomization", 1.5f);
        }
        else
        {
            // A click while opening cancels the wait and reveals the reward at once.
            CancelInvoke("StartRandomization");
            StartRandomization();
        }
    }

    void StartRandomization()
    {
        rewardObject.SetActive(true);
        rewardObject.SendMessage("StartChestRandomization");
        this.gameObject.SetActive(false);
    }

    public void ChestClickedAd(int tier)
    {
        if( tier == 1)
        {
            //Ad
        }else if( tier == 2)
        {
            //Ad
        }
    }
}
