using UnityEngine;
using System.Collections;

public class GameEnding : MonoBehaviour {
    public GameObject player;               // Reference to the player GameObject.
    public Detecter[] jukeboxes;            // Reference to the Detecters of all the jukeboxes.

    bool IsPlayerAtExit;              // Whether or not the player has reached the exit in the game.
    bool allJukeboxesFound;           // Whether or not the player has found the all the jukeboxes.
    int time = 5;

    /// <summary>
    /// Matches by GameObject identity, so only the assigned player object marks the exit as
    /// reached.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        // If the entering GameObject is the player...
        if (other.gameObject == player)
        {
            IsPlayerAtExit = true;
        }
    }

    void Update()
    {
        allJukeboxesFound = System.Array.TrueForAll(jukeboxes, jukebox => jukebox.IsFounded());
        // If the player has reached the exit and all the jukeboxes have been found...
        if (IsPlayerAtExit && allJukeboxesFound)
        {
            // ... exit the game.
            StartCoroutine(EndGame(time));
        }
    }

     /// <summary>
     /// The delay is in seconds; with time = 5 the application quits five seconds after the
     /// coroutine starts.
     /// </summary>
     IEnumerator EndGame(int time) {
       yield return new WaitForSeconds(time);
       Application.Quit();
    }
}
