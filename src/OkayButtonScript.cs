/*
 * Menu button logic: a press plays the attached audio, then loads the win scene from Level36 or
 * the level list otherwise, while the other handler loads the scene named by the WhatLevel text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OkayButtonScript : MonoBehaviour
{
	AudioSource myAudio;
    // Start is called before the first frame update
    void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    public void OnPointerEnter()
    {
    	myAudio.Play();
        if (SceneManager.GetActiveScene().name == "Level36")
        {
        	SceneManager.LoadScene("Win");
        } else 
        {
        	SceneManager.LoadScene("LevelList");
        	PlayerPrefs.SetInt("StartOrNot", 1);
        }
        
    }

    public void GoToLevel()
    {
    	Text tempLevel = GameObject.Find("WhatLevel").GetComponent<Text>();
    	// Spaces are stripped so on-screen text such as "Level 12" matches a scene named
    	// "Level12".
    	string whatToSearch = tempLevel.text.Replace(" ", string.Empty);
    	Debug.Log(whatToSearch);
    	SceneManager.LoadScene(whatToSearch);
    }
}
