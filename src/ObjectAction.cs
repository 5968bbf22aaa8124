using UnityEngine;
using System.Collections;

public class ObjectAction : MonoBehaviour
{
    public CanvasGroup firstCanvasGroup;               // Reference to the CanvasGroup that will displays when the player finds the object.
    public CanvasGroup secondCanvasGroup;              // Reference to the CanvasGroup that will displays after few seconds of finding the object
    public AudioSource firstAudioSource;                // Reference to the audio that will be heard  when the player finds the object.
    public AudioSource secondAudioSource;               // Reference to the audio that will be heard after few seconds of finding object.
    int time = 2;
    public GameObject nextJukebox;

    /// <summary>
    /// Timeline with time = 2: the first message shows from 0 to 2 s, then the second music starts
    /// and the second message shows from 2 to 4 s.
    /// </summary>
    public void PlayerFindsTheObject()
    {
        //  Check whether there is next jukebox or not.
        if(nextJukebox)
            nextJukebox.gameObject.SetActive(true);

        //  stop the background music and show the message of completing the jukebox for few seconds
        StopMusic(firstAudioSource);
        StartCoroutine(ShowCanvasForFewSeconds(firstCanvasGroup, time));

        //  Ask the user to do task in this jukebox and play music and  show the message for few seconds after the first message ends.
        StartCoroutine(ShowCanvasAndPlayMusicAfterFewSeconds (secondCanvasGroup, secondAudioSource, time));
    }

    void ShowCanvas (CanvasGroup canvasGroupToBeShown)
    {
        canvasGroupToBeShown.alpha = 1f;        //  Set the alpha to 1
        Debug.Log("Showing CanvasGroup:" + canvasGroupToBeShown );
    }

    void HideCanvas (CanvasGroup canvasGroupToBeHidden)
    {
        //  Set the alpha to 0
        canvasGroupToBeHidden.alpha = 0f;
    }

    IEnumerator ShowCanvasForFewSeconds(CanvasGroup canvasGroupToBeShown, int time){
        //  Show the canvas
        ShowCanvas(canvasGroupToBeShown);

        //  Wait for few seconds for the user to see the canvas message
        yield return new WaitForSeconds(time);

        //  Hide the message
        HideCanvas(canvasGroupToBeShown);
    }


    /// <summary>
    /// Runs alongside the first message's coroutine. Both wait the same time, so the second message
    /// appears as the first one hides.
    /// </summary>
    IEnumerator ShowCanvasAndPlayMusicAfterFewSeconds (CanvasGroup canvasGroupToBeShown, AudioSource audioSourceToBePlayed, int time) {
        //  First wait for few seconds for some time after the first message is displayed.
        yield return new WaitForSeconds(time);

        //  Play the music
        StartMusic(audioSourceToBePlayed);

        //  Show the second message for the few seconds.
        StartCoroutine(ShowCanvasForFewSeconds(canvasGroupToBeShown, time));
    }

    void  StartMusic(AudioSource musicToBeStarted){
        // Skipping Play when the source is already playing keeps a running track from restarting
        // at the beginning.
        if(!musicToBeStarted.isPlaying)
            musicToBeStarted.Play();
    }

    void  StopMusic(AudioSource musicToBeStopped){
        // Stop is only called when something is playing.
        if(musicToBeStopped.isPlaying)
            musicToBeStopped.Stop();
    }
}
