/*
 * Relays a left or right choice to its owner by message, then removes itself; it also removes
 * itself once the owner is gone.
 */
using UnityEngine;

public class MessageSenderMovingScript : MonoBehaviour
{
    [HideInInspector]
    public GameObject owner;

    // Update is called once per frame
    void Update()
    {
        if (owner == null)
        {
            Destroy(this.gameObject);
        }
    }

    public void SendLeft()
    {
        owner.SendMessage("ChooseSideToMove", 1);
        Destroy(this.gameObject);
    }

    public void SendRight()
    {
        owner.SendMessage("ChooseSideToMove", 5);
        Destroy(this.gameObject);
    }
}
