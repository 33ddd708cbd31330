/*
 * Deactivates its own game object when DisableMe is called.
 */
using UnityEngine;

public class KeyBlockerScript : MonoBehaviour {

    void DisableMe()
    {
        this.gameObject.SetActive(false);
    }
}
