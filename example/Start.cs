// The start: does the host's part. It lays out the game's scene in code, as the Unity editor would,
// then reads the stick moves from standard input, "x y seconds" a line, and runs their frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

// Builds one scene, then feeds it one stick move per input line until input ends or Frames reports
// that the game has quit. Scene wires together a player, a start message, background music, two
// chained jukeboxes and an exit. Move hands each stick value to the player before it advances the
// frames.
var scene = new Scene();
for (string line; !Frames.HasQuit && (line = Console.ReadLine()) != null;)
{
    // The numbers are parsed with the invariant culture, so a dot is the decimal mark on any
    // locale. A line with fewer than three numbers throws, and any extra numbers are ignored.
    var move = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    scene.Move(move[0], move[1], move[2]);
}

public class Scene
{
    public readonly GameObject player;
    public readonly CanvasGroup startMessage;
    public readonly AudioSource music;
    public readonly ObjectAction[] jukeboxes = new ObjectAction[2];

    public Scene()
    {
        Frames.Reset();
        player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<PlayerController>().speed = 0.1f;
        startMessage = new GameObject("Start message").AddComponent<CanvasGroup>();
        startMessage.gameObject.AddComponent<GameStarting>().startCanvasGroup = startMessage;
        music = new GameObject("Background music").AddComponent<AudioSource>();
        music.Play();

        // Each turn's new source becomes the next turn's first, so jukebox 1 takes over from the
        // background music and jukebox 2 takes over from jukebox 1's music.
        var musicBefore = music;
        for (int i = 0; i < jukeboxes.Length; i++)
        {
            string name = $"Jukebox {i + 1}";
            var jukebox = Box(name, 5 * (i + 1));
            var action = jukeboxes[i] = jukebox.AddComponent<ObjectAction>();
            action.firstAudioSource = musicBefore;
            action.secondAudioSource = musicBefore = new GameObject(name + " music").AddComponent<AudioSource>();
            action.firstCanvasGroup = new GameObject(name + " found message").AddComponent<CanvasGroup>();
            action.secondCanvasGroup = new GameObject(name + " task message").AddComponent<CanvasGroup>();
            var detecter = jukebox.AddComponent<Detecter>();
            detecter.player = player.transform;
            detecter.objectAction = action;
        }
        // Jukebox 2 stays switched off until jukebox 1 is found.
        jukeboxes[0].nextJukebox = jukeboxes[1].gameObject;
        jukeboxes[1].gameObject.SetActive(false);

        var ending = Box("Exit", -3).AddComponent<GameEnding>();
        ending.player = player;
        ending.jukeboxes = jukeboxes.Select(jukebox => jukebox.GetComponent<Detecter>()).ToArray();
        // Runs zero seconds before returning; the tests read the start message straight after this
        // and expect it fully shown.
        Frames.Run(0);
    }

    static GameObject Box(string name, float z)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(0, 0, z);
        // A size of 2 spans one unit either side of the position, e.g. z 4 to 6 for jukebox 1 at z
        // = 5.
        box.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        return box;
    }

    /// <summary>Sends the stick value to the player, as the Input System does, and runs that many seconds.</summary>
    public void Move(float x, float y, float seconds)
    {
        player.SendMessage("OnMove", new InputValue(new Vector2(x, y)));
        Frames.Run(seconds);
        Debug.Log("Player at " + player.transform.position);
    }
}
