using UnityEngine;
using System.Collections;

public class GameStarting : MonoBehaviour {
    public CanvasGroup startCanvasGroup;               // Reference to the CanvasGroup that will display when the game first starts.

    void Start()
    {
        StartCoroutine(ShowStartCanvas());
    }

    IEnumerator ShowStartCanvas () {
        //  Show the start message for 3 seconds
        startCanvasGroup.alpha = 1f;

       // The message is hidden by setting alpha to 0, so the group stays active and only becomes
       // invisible.
       yield return new WaitForSeconds(3);
      //  Hide the start message
        startCanvasGroup.alpha = 0f;
    }
}
