/*
 * Loads the scene named LevelList whenever its public Back method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonScript : MonoBehaviour {
    public void Back()
    {
        SceneManager.LoadScene("LevelList");
    }
}
