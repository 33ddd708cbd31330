/*
 * When the Player or an object tagged Sacrificial collides with it, tells the active object named
 * KeyBlocker 2 to run DisableMe, then deactivates itself.
 */
using UnityEngine;

public class Key2Script : MonoBehaviour {

    private GameObject keyBlocker;

    // Use this for initialization
    void Start()
    {
        keyBlocker = GameObject.Find("KeyBlocker 2").gameObject;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.name == "Player" || other.gameObject.tag == "Sacrificial")
        {
            keyBlocker.SendMessage("DisableMe");
            this.gameObject.SetActive(false);
        }
    }
}
