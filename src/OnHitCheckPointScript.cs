// Importable library that I keep in every script
using UnityEngine;

// Sets the script for checkpoint flag object in Scene tutorial
public class OnHitCheckPointScript : MonoBehaviour
{
    // Shown when the player reaches the checkpoint flag
    public GameObject stars;

    void Start()
    {
       
    }

    void Update()
    {
      
    }

    // If the player touches the checkpoint flag trigger
    void OnCollisionEnter2D(Collision2D hit)
    {
        if(hit.gameObject.name == "Player")
        {
            GetComponent<AudioSource>().Play();
            stars.SetActive(true);
        }
    }
}
