/*
 * Plays the TrampolineHit state on this object's Animator whenever anything starts touching it.
 */
using UnityEngine;

public class AnimateTrampolineScript : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D hit)
    {
        animator.Play("TrampolineHit");
    }
}
