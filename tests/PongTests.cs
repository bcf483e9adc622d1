/*
 * Drives the example's scene through PongScene.Do and checks what the game's scripts do to the
 * ball, paddles, camera, time scale, score texts and audio volumes. Play fails a test as soon as
 * any command comes back unknown. Push measures how much a run of commands changes the ball's
 * velocity. xunit builds a new instance for each test, so the field initializer gives each test a
 * fresh scene whose constructor clears the shared world.
 */
using System;
using System.IO;
using FMODUnity;
using UnityEngine;
using Xunit;

// Each test builds the example's scene and plays it through the example's commands. The engine's
// world is shared, so the tests stay in this one class, which xunit runs one test at a time.
public class PongTests
{
    /// <summary>
    /// This is every Parts entry except cursedSphere, in Parts order: the shape a normal paddle
    /// shows.
    /// </summary>
    const string AllParts = "center left right top bottom topLeft bottomLeft topRight bottomRight";

    readonly PongScene game = new PongScene();

    Rigidbody Ball => game.Ball.GetComponent<Rigidbody>();

    Speedometer Score => game.Ball.GetComponent<Speedometer>();

    /// <summary>
    /// This checks only that the reply lacks "unknown", not what the screen shows.
    /// </summary>
    void Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            Assert.DoesNotContain("unknown", game.Do(command));
        }
    }

    // How much the commands change the ball's velocity.
    Vector3 Push(params string[] commands)
    {
        // A zero result means the commands had no effect on the ball.
        var before = Ball.velocity;
        Play(commands);
        return Ball.velocity - before;
    }

    [Fact]
    public void KeysSteerTheBallOnlyAfterLaunchAndSwapAfterAPaddleHitAndWhileInverted()
    {
        // The lateral expectations of 0.4 below rest on this value.
        game.Ball.GetComponent<Launch>().flyStrengthLateral = 20;
        // Before G the ball isn't launched, so five frames of W and A change nothing.
        Assert.Equal(Vector3.zero, Push("W+A 5"));
        Assert.Equal("(-0.2, 0.2, 0.02)", Push("G").ToString());
        Assert.Equal(0.2f, Push("W").y, 4);
        Assert.Equal(-0.2f, Push("S").y, 4);
        Assert.Equal(-0.4f, Push("A").x, 4);
        Assert.Equal(0.4f, Push("D").x, 4);

        // After a paddle hit the lateral keys swap, so A now pushes toward +x.
        Play("touch paddle");
        Assert.Equal(0.4f, Push("A").x, 4);

        // Inverting swaps A back and also flips W.
        game.Manager.GetComponent<InvertControlsMod>().InvertIt();
        Assert.Equal(-0.4f, Push("A").x, 4);
        Assert.Equal(-0.2f, Push("W").y, 4);
    }

    [Fact]
    public void WallsAndPaddlesReverseTheBallOncePerContact()
    {
        // One second of flight gives the ball a velocity to reverse.
        Play("G", "wait 1");
        var v = Ball.velocity;
        // The second touch of the same wall changes nothing, because each wall reverses the ball
        // only once per contact.
        Play("touch leftRight", "touch leftRight");
        Assert.Equal(new Vector3(-v.x, v.y, v.z), Ball.velocity);
        Play("touch topBottom", "touch topBottom");
        Assert.Equal(new Vector3(-v.x, -v.y, v.z), Ball.velocity);
        // The expected x is v.x again, so the paddle contact changes x as well as reversing z.
        Play("touch paddle", "touch paddle");
        Assert.Equal(new Vector3(v.x, -v.y, -v.z), Ball.velocity);
        // After 0.2 s the left-right wall reverses x again.
        Play("wait 0.2", "touch leftRight");
        Assert.Equal(new Vector3(-v.x, -v.y, -v.z), Ball.velocity);
    }

    [Fact]
    public void ARallyEndsAtTheFrontBackWallAndRestoresTheCourt()
    {
        // The front paddle sits at z 10, so its hit sends the ball toward negative z.
        Play("G", "wait 1", "touch paddle");
        Assert.True(Ball.velocity.z < 0);
        // Shrink, shrink over time, spin, the Alpha2 shape and H's push run for two seconds, with
        // inverted controls added below, all for the reset to undo.
        Play("R", "Y", "Alpha8", "Alpha2", "H", "wait 2");
        game.Manager.GetComponent<InvertControlsMod>().InvertIt();
        // The roll is recorded just before the reset and is expected to keep this value afterward.
        var roll = game.Front.transform.eulerAngles.z;

        Play("touch frontBack");
        Assert.Equal(Vector3.zero, Ball.position);
        Assert.Equal(Vector3.zero, Ball.velocity);
        Assert.False(game.Ball.GetComponent<Launch>().Inverted);
        Assert.Equal("0 Points", game.ScoreText.text);
        Assert.Equal((1.0, 1.0), (Score.Multiplier, Score.Addifier));
        Assert.Equal(new Vector3(0, 0, 10), game.Front.transform.position);
        Assert.Equal(new Vector3(0, 0, -10), game.Back.transform.position);
        foreach (var paddle in new[] { game.Front, game.Back })
        {
            Assert.Equal(Vector3.one, paddle.transform.localScale);
            Assert.Equal(Vector3.zero, paddle.GetComponent<Rigidbody>().velocity);
            Assert.Equal(AllParts, PongScene.Shape(paddle));
        }

        // After the reset the ball waits for a launch, the back paddle stops shrinking and the
        // front paddle stops spinning, yet H still pushes the paddles.
        Assert.Equal(Vector3.zero, Push("W", "wait 2"));
        Assert.Equal(Vector3.one, game.Back.transform.localScale);
        Assert.Equal(roll, game.Front.transform.eulerAngles.z);
        Play("H");
        Assert.NotEqual(Vector3.zero, game.Back.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void TheSpeedometerScoresEachSecondPRaisesTheMultiplierAndAFastPaddleHitDoublesItAndStartsOver()
    {
        Play("G");
        // The velocity is set directly so the speed and score shown are fixed numbers.
        Ball.velocity = new Vector3(0, 0, 12.34f);
        Play("wait 1.5");
        Assert.Equal("24.7 MPH", game.SpeedText.text);
        Assert.Equal("2 Points\nMultiplier: 1", game.ScoreText.text);
        // P raises the multiplier to 1.5, and another second adds to the score.
        Play("P", "wait 1");
        Assert.Equal("5 Points\nMultiplier: 1.5", game.ScoreText.text);

        // A paddle hit this fast doubles the multiplier from 1.5 to 3 and puts the ball back at
        // the origin at rest.
        Ball.velocity = new Vector3(0, 0, -151);
        Play("touch paddle");
        Assert.Equal(3, Score.Multiplier);
        Assert.Equal(Vector3.zero, Ball.position);
        Assert.Equal(Vector3.zero, Ball.velocity);
        // After relaunching, A pushes toward -x, so this hit left the keys unswapped, unlike the
        // slower hit in the first test.
        Play("G");
        Assert.Equal(-0.2f, Push("A").x, 4);
    }

    [Fact]
    public void EveryFifteenSecondsOneModifierIsDrawnAndSpentOnesAreNotDrawnAgain()
    {
        // Draws 9 (normal paddle, blocked before any shape) then 1 | 5 | 5 (blocked) then 4 | 8.
        UnityEngine.Random.InitState(89569);
        Play("wait 1");
        var calm = game.Show();
        // Nothing changes between 1 s and 14.9 s: the ball isn't launched and no modifier has been
        // drawn yet.
        Assert.Equal(calm, game.Do("wait 13.9"));

        Play("wait 0.2");
        // Crossing 15 s draws expand for both paddles, adding ExpandPaddle's 0.1 to x and y and
        // leaving z at 1; the multiplier stays 1.
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), game.Front.transform.localScale);
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), game.Back.transform.localScale);
        Assert.Equal(1, Score.Multiplier);

        // At 30 s the camera rolls 180 degrees. At 45 s the controls invert and the roll stays at
        // 180, so the camera was not rolled again.
        Play("wait 15");
        Assert.Equal(180, game.Camera.transform.eulerAngles.z);
        Play("wait 15");
        Assert.True(game.Ball.GetComponent<Launch>().Inverted);
        Assert.Equal(180, game.Camera.transform.eulerAngles.z);
        Play("wait 15");
        // At 60 s the back paddle keeps only the center and its four sides.
        Assert.Equal("center left right top bottom", PongScene.Shape(game.Back));
    }

    [Fact]
    public void NumberKeysCombinePaddleShapesAndOneRestoresEveryPart()
    {
        // Each Alpha2 press hides the center and multiplies the score by 1.415.
        Play("Alpha2", "Alpha2");
        Assert.Equal("left right top bottom topLeft bottomLeft topRight bottomRight", PongScene.Shape(game.Front));
        Assert.Equal(1.415 * 1.415, Score.Multiplier, 6);
        Play("Alpha3");
        Assert.Equal("topLeft bottomLeft topRight bottomRight", PongScene.Shape(game.Front));
        Play("Alpha4");
        Assert.Equal("cursedSphere", PongScene.Shape(game.Back));
        // Alpha1 restores every part, yet the multiplier keeps the factors already applied rather
        // than returning to 1.
        Play("Alpha1", "Alpha1");
        Assert.Equal(AllParts, PongScene.Shape(game.Back));
        Assert.Equal(Math.Pow(1.415 * 0.71, 6), Score.Multiplier, 6);

        // As the randomizer calls it: back to normal, or a shape, that is already in place.
        var multiplier = Score.Multiplier;
        var swap = game.Front.GetComponent<SwapPaddles>();
        // Switching to normal when the paddle is already normal leaves the multiplier alone.
        swap.OutsideSwitch(1);
        Assert.Equal(multiplier, Score.Multiplier);
        Play("Alpha2");
        // Switching to a shape already in place still applies its factor, so the expected value
        // carries one 1.415 for the Alpha2 press and another for this switch.
        swap.OutsideSwitch(2);
        Assert.Equal(multiplier * 1.415 * 1.415, Score.Multiplier, 6);
    }

    [Fact]
    public void ShrinkShrinkOverTimeAndSpinChangeThePaddlesAndTheScoreFactors()
    {
        // R shrinks the back paddle's y by 0.1 and raises the addifier to 1.5.
        Play("R");
        Assert.Equal(0.9f, game.Back.transform.localScale.y, 4);
        Assert.Equal(1.5, Score.Addifier);

        // Shrinking over time takes the front paddle's x to 0.898 in 1.5 s and raises the
        // multiplier slightly, to 1.002.
        Play("Y", "wait 1.5");
        Assert.Equal(0.898f, game.Front.transform.localScale.x, 4);
        Assert.Equal(1.002, Score.Multiplier, 6);

        // Spin turns the front paddle 60 degrees a second and raises the addifier to 2.
        Play("Alpha8");
        var roll = game.Front.transform.eulerAngles.z;
        Play("wait 1");
        Assert.Equal(roll + 60, game.Front.transform.eulerAngles.z, 3);
        Assert.Equal(2, Score.Addifier);

        var multiplier = Score.Multiplier;
        // Turning spin off on both paddles drops the addifier back to 1.5 and leaves the
        // multiplier as it was.
        game.Front.GetComponent<SpinPaddles>().ChangeSpinning(false);
        game.Back.GetComponent<SpinPaddles>().ChangeSpinning(false);
        Assert.Equal((multiplier, 1.5), (Score.Multiplier, Score.Addifier));
    }

    [Fact]
    public void HPushesBothPaddlesOnce()
    {
        // Play releases keys between commands, so these are two separate presses, and the second
        // one adds nothing.
        Play("H", "H");
        Assert.Equal("(-0.2, 0.2, 0)", game.Front.GetComponent<Rigidbody>().velocity.ToString());
        Assert.Equal("(-0.2, 0.2, 0)", game.Back.GetComponent<Rigidbody>().velocity.ToString());
    }

    [Fact]
    public void SlowTimeRunsAtOnePercentUnlessAMovementKeyIsHeldUntilTurnedOff()
    {
        // One frame after Alpha0 the time scale is 0.01.
        Play("Alpha0", "wait 0.02");
        Assert.Equal(0.01f, Time.timeScale);
        // Holding D for its frame brings the time scale back to 1.
        Play("D");
        Assert.Equal(1f, Time.timeScale);
        Play("wait 0.02");
        // With slow time turned off from code, the scale stays at 1 after another frame.
        game.Manager.GetComponent<SuperPong>().ChangeFreezing(false);
        Play("wait 0.02");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void VolumeSlidersSetTheVCAsInDecibels()
    {
        // The VCAs start at 1 and are shared by path, so these handles see what the sliders set.
        var music = RuntimeManager.GetVCA("vca:/Background Music");
        var sfx = RuntimeManager.GetVCA("vca:/SFX");
        Assert.Equal((1f, 1f), (music.getVolume(), sfx.getVolume()));
        // -20 dB gives 0.1 and -40 dB gives 0.01, matching gain = 10^(dB/20).
        Play("slider music -20", "slider sfx -40", "wait 0.1");
        Assert.Equal(0.1f, music.getVolume(), 5);
        Assert.Equal(0.01f, sfx.getVolume(), 5);
    }

    [Fact]
    public void TheQuitButtonEndsTheGame()
    {
        var screen = new StringWriter();
        // There are three input lines: an unknown one, the quit, and a G after it.
        PongScene.Play(new StringReader("bogus\nquit\nG\n"), screen);
        Assert.Contains("unknown command: bogus", screen.ToString());
        // Splitting on "camera roll" gives three pieces for two screens: the opening one and the
        // one after quit. The unknown reply shows no screen, and G is never played.
        Assert.Equal(3, screen.ToString().Split("camera roll").Length);
    }
}
