using UnityEngine;


/// <summary>
/// This script is linked to a player detection box on child objects with the ObjectAction script.
/// </summary>
public class Detecter : MonoBehaviour {
    public Transform player;               // Reference to the player's transform.
    public ObjectAction objectAction;           // Reference to the ObjectAction script.
    bool IsPlayerInRange;             // Whether or not the player is currently in range.

    bool PlayerHasFoundObject;
    public bool IsFounded()
    {
        return PlayerHasFoundObject;
    }

    void OnTriggerEnter(Collider other)
    {
        // If the entering collider is the player...
        if(other.transform == player)
        {
            // Only the exact assigned player transform counts, so a collider on a child of the
            // player does not set the flag.
            IsPlayerInRange = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        // If the exiting collider is the player...
        if(other.transform == player)
        {
            IsPlayerInRange = false;
        }
    }


    /// <summary>
    /// Runs the found action only once: after the flag is set, leaving and re-entering the box
    /// never triggers it again.
    /// </summary>
    void Update ()
    {
        // If the IsPlayerInRange variable is true...
        if(IsPlayerInRange  && !PlayerHasFoundObject)
        {
            objectAction.PlayerFindsTheObject();

            // Set the PlayerHasFoundObject variable to true because the player has found the object.
            PlayerHasFoundObject = true;
        }
    }
}
