/*
 * Sits on each teleporter, whose parent holds the manager. It forwards any collision so that
 * whatever hits "Teleporter" goes to the second one, and vice versa.
 */
using UnityEngine;

public class TeleporterScript : MonoBehaviour
{
    private TeleporterManagerScript tManager;
    // Start is called before the first frame update
    void Start()
    {
        tManager = transform.parent.gameObject.GetComponent<TeleporterManagerScript>();
    }

    private void OnCollisionEnter2D(Collision2D hit)
    {
        Debug.Log(gameObject.name);
        // Any other object name makes the collision do nothing.
        if(gameObject.name == "Teleporter")
        {
            tManager.TeleportTo2(hit.gameObject);
        }else if(gameObject.name == "Teleporter 2")
        {
            tManager.TeleportTo1(hit.gameObject);
        }
        
    }
}
