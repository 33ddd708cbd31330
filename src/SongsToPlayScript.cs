/*
 * Plays background music that survives scene loads. Start picks one of two clips at random, and
 * whenever playback stops, Update switches to the other clip, so the songs alternate.
 */
using UnityEngine;

public class SongsToPlayScript : MonoBehaviour
{
    AudioSource myAudio;
    public AudioClip song1;
    public AudioClip song2;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        myAudio = GetComponent<AudioSource>();
        ChooseSong();

    }

    // Update is called once per frame
    void Update()
    {
        if(myAudio.isPlaying == false)
        {
            PlayNewSong();
        } 
    }

    private void ChooseSong()
    {
        // Range(0, 2) on integers returns only 0 or 1.
        int randomSong = Random.Range(0, 2);
        if(randomSong == 0)
        {
            myAudio.clip = song1;
        }else
        {
            myAudio.clip = song2;
        }
        myAudio.Play();
    }

    /// <summary>
    /// Any clip other than song1 counts as song2 here, so the next song is song1.
    /// </summary>
    private void PlayNewSong()
    {
        if(myAudio.clip == song1)
        {
            myAudio.clip = song2;
        }else
        {
            myAudio.clip = song1;
        }
        myAudio.Play();
    }
}
