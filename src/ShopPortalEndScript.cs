/*
 * Destroys whatever enters this trigger and destroys that object's parent half a second later.
 */
using UnityEngine;

/*
 * This script is for the parent of portal in the Shop Scene or Shop Stage.
 */
public class ShopPortalEndScript : MonoBehaviour
{
    /*
     * When something with a collider enters the trigger, it is destroyed,
     * and its parent is destroyed shortly after.
     */
    void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
        
        // The entering object must have a parent; for a root object transform.parent is null and
        // this line throws.
        Destroy(other.transform.parent.gameObject, 0.5f);
    }
}
