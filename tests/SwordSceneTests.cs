/*
 * Drives a swordsman scene with simulated input and checks the results. Each test holds or taps
 * keys, moves time forward with CatLevel.Wait or Host.Step, then checks rigidbody velocity,
 * animator parameters, sprite colour, UI objects and the hook's LineRenderer. xUnit builds a new
 * class instance, and so a new SwordScene, for every fact. The constructor's wait therefore runs
 * before each test body.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SwordSceneTests
{
    private readonly SwordScene scene = new SwordScene();

    /// <summary>
    /// Lets half a second of scene time pass before every test body starts.
    /// </summary>
    public SwordSceneTests() => CatLevel.Wait(0.5f);

    /// <summary>
    /// GetField returns null if HookSystem has no private instance field named hasWall, and then
    /// the GetValue call throws.
    /// </summary>
    private bool HasWall => (bool)typeof(HookSystem).GetField("hasWall", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene.Hook);

    /// <summary>
    /// Holds J for the given time, then releases it. The final step is needed so the release is
    /// processed before the caller asserts.
    /// </summary>
    private void HoldJ(float seconds)
    {
        Input.Hold(KeyCode.J);
        CatLevel.Wait(seconds);
        Input.Hold(KeyCode.J, false);
        Host.Step();
    }

    [Fact]
    public void WalksRunsOnADoublePressAndJumpsFromTheGround()
    {
        var sprite = scene.Swordsman.GetComponent<SpriteRenderer>();
        Input.Hold(KeyCode.D);
        CatLevel.Wait(0.1f);
        // A single held D walks right at speed 5 with the sprite still white.
        Assert.Equal(5, scene.Body.velocity.x);
        Assert.Equal(Color.white, sprite.color);
        Input.Hold(KeyCode.D, false);
        Host.Step();
        // D pressed again one step after its release counts as a double press: speed doubles to 10
        // and the sprite turns red until D is released.
        Input.Hold(KeyCode.D);
        Host.Step();
        Assert.Equal(10, scene.Body.velocity.x);
        Assert.Equal(Color.red, sprite.color);
        Input.Hold(KeyCode.D, false);
        Host.Step();
        Assert.Equal(Color.white, sprite.color);
        Assert.True(scene.Movement.isGround);
        SwordScene.Tap(KeyCode.Space);
        Assert.Equal(12, scene.Body.velocity.y);
        // Lifting the swordsman to y = 5 leaves it off the ground, so the Space tap does not
        // restore isGround.
        scene.Swordsman.transform.position = new Vector3(0, 5, 0);
        SwordScene.Tap(KeyCode.Space);
        Assert.False(scene.Movement.isGround);

        // Releases on frames without a physics step still count.
        CatLevel.Wait(0.4f);
        Input.Hold(KeyCode.D);
        Host.Step();
        Input.Hold(KeyCode.D, false);
        // The release falls inside two 0.01 s steps, and the next press still counts as a double
        // press.
        Host.Step(0.01f);
        Host.Step(0.01f);
        Input.Hold(KeyCode.D);
        Host.Step();
        Assert.Equal(Color.red, sprite.color);
        Input.Hold(KeyCode.D, false);
        Host.Step(0.01f);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void ASecondPressAfterThePressIntervalWalks()
    {
        SwordScene.Tap(KeyCode.A);
        // A 0.4 s gap lies outside the double-press interval, so the second press walks left at -5
        // instead of running.
        CatLevel.Wait(0.4f);
        Input.Hold(KeyCode.A);
        Host.Step();
        Assert.Equal(-5, scene.Body.velocity.x);
    }

    [Fact]
    public void FightsInCombosAndSpecialAttacks()
    {
        scene.Animator.Play("Idle");
        SwordScene.Tap(KeyCode.J);
        Assert.Equal(1, scene.Animator.GetInteger("attack"));
        // Playing attack_a at half its length on layer 1 opens the combo window, so the next J tap
        // raises hitCount to 2.
        scene.Animator.Play("attack_a", 1, 0.5f);
        SwordScene.Tap(KeyCode.J);
        Assert.Equal(2, scene.Movement.hitCount);
        scene.Swordsman.SendMessage("GoToNextAttackAction");
        scene.Animator.Play("attack_b", 1, 0.5f);
        SwordScene.Tap(KeyCode.J);
        scene.Swordsman.SendMessage("GoToNextAttackAction");
        Assert.Equal(3, scene.Animator.GetInteger("attack"));
        scene.Movement.PlayLightHitAudio();
        Assert.True(scene.Movement.LightHit.isPlaying);
        scene.Movement.PlayHardHitAudio();
        // The hard-hit sound does not start outside the HardStrike state. It only plays after
        // HardStrike is playing on layer 1.
        Assert.False(scene.Movement.HardHit.isPlaying);

        // A 0.5 s hold from Idle sets the animator bool spelled HardSrike.
        HoldJ(0.5f);
        Assert.True(scene.Animator.GetBool("HardSrike"));
        scene.Animator.Play("HardStrike", 1);
        scene.Movement.PlayHardHitAudio();
        Assert.True(scene.Movement.HardHit.isPlaying);
        // With W held, J sets V_slash. In Run, J sets dash, and holding K sets block.
        Input.Hold(KeyCode.W);
        SwordScene.Tap(KeyCode.J);
        Assert.True(scene.Animator.GetBool("V_slash"));
        scene.Animator.Play("Run");
        SwordScene.Tap(KeyCode.J);
        Assert.True(scene.Animator.GetBool("dash"));
        Input.Hold(KeyCode.K);
        Host.Step();
        Assert.True(scene.Animator.GetBool("block"));

        // Between StartAttack and EndAttack, held A leaves x velocity at 0. After EndAttack it
        // walks at -5.
        scene.Movement.StartAttack();
        Input.Hold(KeyCode.A);
        Host.Step();
        Assert.Equal(0, scene.Body.velocity.x);
        scene.Movement.EndAttack();
        Host.Step();
        Assert.Equal(-5, scene.Body.velocity.x);
    }

    [Fact]
    public void ComboStepsCountOnlyBeforeTheEndOfTheClip()
    {
        scene.Animator.Play("Idle");
        SwordScene.Tap(KeyCode.J);
        // At normalized time 0.97 the clip is past its combo window, so hitCount stays 1.
        scene.Animator.Play("attack_a", 1, 0.97f);
        SwordScene.Tap(KeyCode.J);
        Assert.Equal(1, scene.Movement.hitCount);
    }

    [Fact]
    public void LongPressOutsideIdleKeepsTheHardAttack()
    {
        // From Run, a long press still sets HardAtk but leaves HardSrike false.
        scene.Animator.Play("Run");
        HoldJ(0.5f);
        Assert.True(scene.Movement.HardAtk);
        Assert.False(scene.Animator.GetBool("HardSrike"));
    }

    [Fact]
    public void AnimatorFollowsTheBodyAndTheTimingGameScores()
    {
        Input.Hold(KeyCode.A);
        CatLevel.Wait(0.1f);
        // The speed parameter is 5 while moving left, and localScale.x flips to -1.
        Assert.Equal(5, scene.Animator.GetFloat("speed"));
        Assert.True(scene.Animator.GetBool("ground"));
        Assert.Equal(-1, scene.Swordsman.transform.localScale.x);
        Input.Hold(KeyCode.A, false);

        scene.Animator.Play("Nadao");
        // L in the Nadao state starts the timing game: Badao turns true and the slider is shown.
        SwordScene.Tap(KeyCode.L);
        Assert.True(scene.Animation.Badao && scene.JuheSlider.activeSelf);
        scene.Animation.TheBestTimeToJuHe();
        var marker = scene.ZJWZPos.GetComponent<RectTransform>();
        Assert.Equal(new Vector2(scene.Animation.JuHePosX, 0.5f), marker.anchorMin);
        Assert.Equal(marker.anchorMin, marker.anchorMax);
        var slider = scene.JuheSlider.GetComponent<UnityEngine.UI.Slider>();
        while (slider.value < scene.Animation.JuHePosX - 0.01f) Host.Step(0.01f);
        SwordScene.Tap(KeyCode.J);
        Assert.InRange(scene.Animator.GetInteger("JuHe"), 1, 4);
        Assert.False(scene.JuheSlider.activeSelf);

        SwordScene.Tap(KeyCode.R);
        // R loads build index 1. The old swordsman is destroyed, so Unity's bool conversion of it
        // is false.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(scene.Swordsman);
    }

    [Fact]
    public void TimingGameReleaseAwayFromTheMarkerGivesFive()
    {
        scene.Animator.Play("Nadao");
        SwordScene.Tap(KeyCode.L);
        scene.Animation.TheBestTimeToJuHe();
        // Tapping J right away, far from the marker, scores 5.
        SwordScene.Tap(KeyCode.J);
        Assert.Equal(5, scene.Animator.GetInteger("JuHe"));
    }

    [Fact]
    public void HookFliesToTheWallAndDashesOnArrival()
    {
        var line = scene.Swordsman.GetComponent<LineRenderer>();
        Input.mousePosition = scene.Wall.transform.position;
        // Aiming at the wall and holding Mouse0 for 0.2 s attaches the hook. Line point 0 is the
        // swordsman, and point 1 is the hook point with x between 1 and 9.
        Input.Hold(KeyCode.Mouse0);
        CatLevel.Wait(0.2f);
        Assert.True(HasWall);
        Assert.Equal(scene.HookPoint.transform.position, line.GetPosition(1));
        Assert.InRange(line.GetPosition(1).x, 1, 9);
        Assert.Equal(scene.Swordsman.transform.position, line.GetPosition(0));
        CatLevel.Wait(0.2f);
        // After 0.2 s more, velocity is 30 times the unit vector of the wall position, checked to
        // 3 decimal places.
        var direction = ((Vector2)scene.Wall.transform.position).normalized;
        Assert.Equal(30 * direction.x, scene.Body.velocity.x, 3);
        Assert.Equal(30 * direction.y, scene.Body.velocity.y, 3);
        Input.Hold(KeyCode.Mouse0, false);
        Host.Step();
        // After release, the line's end point collapses onto the swordsman.
        Assert.Equal(scene.Swordsman.transform.position, line.GetPosition(1));
    }

    [Fact]
    public void OnlyAnUpwallHooksAndAMissClearsTheWall()
    {
        // Aiming down at (0, -5) attaches nothing and adds no x velocity. Aiming at the wall sets
        // hasWall, and a later aim at (-10, 10) clears it.
        Input.mousePosition = new Vector3(0, -5, 0);
        SwordScene.Tap(KeyCode.F);
        CatLevel.Wait(0.4f);
        Assert.False(HasWall);
        Assert.Equal(0, scene.Body.velocity.x);
        Input.mousePosition = scene.Wall.transform.position;
        SwordScene.Tap(KeyCode.F);
        Assert.True(HasWall);
        Input.mousePosition = new Vector3(-10, 10, 0);
        SwordScene.Tap(KeyCode.F);
        Assert.False(HasWall);
    }

    [Fact]
    public void StateBehaviourWritesTheNormalizedTime()
    {
        // Calls the state callbacks directly on layer 1. Enter writes 0, update copies the state's
        // normalized time (0.4), and exit resets it to 0.
        var behaviour = new SetNormalizedTime();
        scene.Animator.Play("attack_a", 1, 0.4f);
        var state = scene.Animator.GetCurrentAnimatorStateInfo(1);
        behaviour.OnStateEnter(scene.Animator, state, 1);
        Assert.Equal(0, scene.Animator.GetFloat("Normalized Time"));
        behaviour.OnStateUpdate(scene.Animator, state, 1);
        Assert.Equal(0.4f, scene.Animator.GetFloat("Normalized Time"));
        behaviour.OnStateExit(scene.Animator, state, 1);
        Assert.Equal(0, scene.Animator.GetFloat("Normalized Time"));
    }
}
