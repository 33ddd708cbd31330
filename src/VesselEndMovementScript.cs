/*
 * Moves a decorative vessel after a level ends: it is pushed left every frame, may hop at random
 * while it touches platforms, and on reaching the exit portal calls AnimateSPsExploding on the
 * level script and destroys itself.
 */
using UnityEngine;

public class VesselEndMovementScript : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool jump;
    private bool grounded;
    public LevelBeatenScript levelScript; 
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        grounded = true;
        rb.isKinematic = false;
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
            // grounded is cleared first, so only one hop of random strength 50 to 100 is applied
            // until the next Platform contact.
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
            levelScript.AnimateSPsExploding();
            Destroy(this.gameObject);
        }
    }
}
