/*
 * Moves a decorative vessel after the tutorial ends: it is pushed left every frame, may hop at
 * random while it touches platforms, and on reaching the exit portal calls NoAnimationEnd on the
 * tutorial script and destroys itself.
 */
using UnityEngine;

public class VesselEndMovementTutorialScript : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool jump;
    private bool grounded;
    public TutorialBeatenScript levelScript; 
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        grounded = true;
        rb.isKinematic = false;
        // A value in 0 to 4 split at 2 gives roughly even odds that this vessel is a jumper.
        float randomize = UnityEngine.Random.Range(0.0f, 4.0f);
        if (randomize >= 2)
        {
            jump = false;
        }
        else
        {
            jump = true;
        }

    } 

	void Update()
    {
        rb.AddForce(Vector2.left * 5);
        if (jump && grounded)
        {
            grounded = false;
            rb.AddForce(transform.up * UnityEngine.Random.Range(50.0f, 100.0f));
        }
    }
    
    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.gameObject.tag == "Platform")
        {
            grounded = true;
        }
        else if (hit.gameObject.tag == "PortalEnd")
        {
            levelScript.NoAnimationEnd();
            Destroy(this.gameObject);
        }
    }
}
