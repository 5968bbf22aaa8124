/*
 * Plays the program's scene through Scene.Move and checks the start message, the player's steps
 * and turns, the finding of jukeboxes, and quitting at the exit. The timings follow from 0.1 units
 * a step: 0.2 seconds of forward stick moves the player 1 unit, so a second holds 50 steps.
 */
using UnityEngine;
using Xunit;

// The stand-in keeps its world in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Scene scene = new();   // the scene the program starts with, laid out anew for each test
    Vector3 Player => scene.player.transform.position;

    [Fact]
    public void StartMessageShowsAtTheStartAndHides3SecondsLater()
    {
        Assert.Equal(1f, scene.startMessage.alpha);
        scene.Move(0, 0, 2.98f);
        Assert.Equal(1f, scene.startMessage.alpha);
        scene.Move(0, 0, 0.02f);
        Assert.Equal(0f, scene.startMessage.alpha);
    }

    [Fact]
    public void StickForwardMovesThePlayerSpeedAStep()
    {
        scene.Move(0, 1, 0.2f);
        Assert.Equal(1f, Player.z, 3);
    }

    [Theory]
    [InlineData(0.5f, 2f)]    // a partial push moves at full speed
    [InlineData(-0.5f, 0f)]   // back
    [InlineData(0f, 1f)]      // at rest, it stops
    [InlineData(1.5f, 1f)]    // out of range, it stops
    [InlineData(-1.5f, 1f)]
    public void OnlyTheSignOfAStickInRangeCounts(float y, float z)
    {
        // Starts each case 1 unit forward, so the second move lands at 2 or 0, or stays at 1.
        scene.Move(0, 1, 0.2f);
        scene.Move(0, y, 0.2f);
        Assert.Equal(z, Player.z, 3);
    }

    [Theory]
    [InlineData(1f)]    // right
    [InlineData(-1f)]   // left
    public void StickSidewaysTurns3DegreesAStep(float x)
    {
        // 0.6 seconds is 30 steps of 3 degrees, a quarter turn, so the forward step that follows
        // moves 1 unit along x toward the side pushed.
        scene.Move(x, 0, 0.6f);
        scene.Move(0, 1, 0.2f);
        Assert.Equal(x, Player.x, 3);
        Assert.Equal(0f, Player.z, 3);
    }

    [Fact]
    public void TurningWhileGoingKeepsTheHeadingOfTheInput()
    {
        // 30 steps of 0.1 give z = 3 with x still 0, so the player goes straight on along z while
        // the stick also turns.
        scene.Move(1, 1, 0.6f);
        Assert.Equal(0f, Player.x, 3);
        Assert.Equal(3f, Player.z, 3);
    }

    [Fact]
    public void AJukeboxIsFoundOnceOnly()
    {
        var jukebox = scene.jukeboxes[0];
        scene.Move(0, 1, 1);      // into jukebox 1's box
        scene.Move(0, 0, 5);
        scene.Move(0, -1, 0.4f);  // out of it
        scene.Move(0, 1, 0.4f);   // and back in
        Assert.True(jukebox.GetComponent<Detecter>().IsFounded());
        Assert.Equal(0f, jukebox.firstCanvasGroup.alpha);
    }

    [Fact]
    public void OnlyThePlayerFindsAJukebox()
    {
        // Placed at z = 5, inside jukebox 1's box, while the player stays at the start.
        new GameObject("Other").AddComponent<CharacterController>().transform.position = new Vector3(0, 0, 5);
        scene.Move(0, 0, 0.1f);
        Assert.False(scene.jukeboxes[0].GetComponent<Detecter>().IsFounded());
    }

    [Fact]
    public void FindingAJukeboxStopsTheMusicBeforeItShowsItsMessageThenPlaysItsOwn()
    {
        var jukebox = scene.jukeboxes[0];
        // 0.8 seconds of steps reach z = 4, the near edge of jukebox 1's box.
        scene.Move(0, 1, 0.82f);   // found at 0.80
        Assert.True(scene.jukeboxes[1].gameObject.activeSelf);
        Assert.False(scene.music.isPlaying);
        Assert.Equal(1f, jukebox.firstCanvasGroup.alpha);
        Assert.False(jukebox.secondAudioSource.isPlaying);
        scene.Move(0, 0, 2);
        Assert.Equal(0f, jukebox.firstCanvasGroup.alpha);
        Assert.True(jukebox.secondAudioSource.isPlaying);
        Assert.Equal(1f, jukebox.secondCanvasGroup.alpha);
        scene.Move(0, 0, 2);
        Assert.Equal(0f, jukebox.secondCanvasGroup.alpha);
    }

    [Fact]
    public void TheGameQuits5SecondsAfterThePlayerReachesTheExitWithEveryJukeboxFound()
    {
        scene.Move(0, 1, 1);       // jukebox 1
        scene.Move(0, 0, 5);
        scene.Move(0, 1, 1);       // jukebox 2
        scene.Move(0, 0, 5);
        // Reaching the exit at 14.38 seconds means quitting at 19.38 seconds. After this move and
        // the next wait, 19.36 seconds have passed, and the last 0.04 seconds passes the mark.
        scene.Move(0, -1, 2.6f);   // at the exit from 14.38
        scene.Move(0, 0, 4.76f);
        Assert.False(Frames.HasQuit);
        scene.Move(0, 0, 0.04f);
        Assert.True(Frames.HasQuit);
    }

    [Fact]
    public void AtTheExitWithAJukeboxStillToFindTheGameGoesOn()
    {
        scene.Move(0, 1, 1);       // jukebox 1 only
        // 80 steps back from z = 5 end at z = -3, in the exit box, with jukebox 2 never reached.
        scene.Move(0, -1, 1.6f);   // to the exit
        scene.Move(0, 0, 10);
        Assert.False(Frames.HasQuit);
    }
}
