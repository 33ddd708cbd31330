using UnityEngine;
using UnityEngine.SceneManagement;

public class BeatTutorial : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void BeatTheTutorial(int platformsInScene)
    {
        int tutorialTotalSPs = PlayerPrefs.GetInt("TutorialTotalSPs", 0);


        gameObject.SendMessage("LevelWasBeat", platformsInScene);
    }
    public void LevelList()
    {
            SceneManager.LoadScene("LevelList");
    }
}
