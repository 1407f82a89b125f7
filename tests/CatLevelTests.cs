/*
 * Exercises one cat-stealth level end to end: each test builds a fresh CatLevel, drives it with
 * held keys, timed waits, sent messages and simulated trigger contacts, then asserts on its
 * objects. The covered behaviour includes cat movement, camera follow and the PDA control range.
 * It also covers energy from gears, linking and unlinking devices, each device's effect, the
 * guard's patrol, chase and switch-off logic, stairs, animation events and scene loading. Several
 * tests search the whole scene by object name, so their counts depend on no other test's objects
 * being alive at the same time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CatLevelTests
{
    /// <summary>
    /// xUnit makes a new class instance for every test, so this initializer gives each test its own
    /// CatLevel.
    /// </summary>
    private readonly CatLevel level = new CatLevel();

    /// <summary>
    /// Counts every active Transform whose name matches exactly, such as "Gear(Clone)" for
    /// instantiated prefabs, across the loaded scenes.
    /// </summary>
    private static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// Holds a key for a single 0.02 s wait and releases it, so a one-shot action such as taking
    /// the stairs fires before the next assertion.
    /// </summary>
    private static void Press(KeyCode key)
    {
        Input.Hold(key);
        CatLevel.Wait(0.02f);
        Input.Hold(key, false);
    }

    /// <summary>
    /// Holding A gives velocity +5 on x and a facing near 180 degrees, and the progress bar's x
    /// scale goes to 0.1. Holding D gives -5, a facing near 0 and a scale of -0.1, so the bar's
    /// scale sign follows the cat's facing.
    /// </summary>
    [Fact]
    public void CatWalksAndFacesItsWay()
    {
        var body = level.Cat.GetComponent<Rigidbody>();
        Input.Hold(KeyCode.A);
        CatLevel.Wait(2f);
        Assert.Equal(new Vector3(5, 0, 0), body.velocity);
        Assert.Equal(5, level.Cat.GetComponent<Animator>().GetFloat("Speed"));
        Assert.InRange(level.Cat.transform.rotation.eulerAngles.y, 179, 180);
        Assert.Equal(0.1f, level.ProgressBar.transform.localScale.x);
        Input.Hold(KeyCode.A, false);
        Input.Hold(KeyCode.D);
        CatLevel.Wait(2f);
        Assert.Equal(-5, body.velocity.x);
        Assert.InRange(level.Cat.transform.rotation.eulerAngles.y, 0, 1);
        Assert.Equal(-0.1f, level.ProgressBar.transform.localScale.x);
    }

    /// <summary>
    /// The camera keeps the cat's x and y and sits at z -10 after one step.
    /// </summary>
    [Fact]
    public void CameraFollowsThePlayer()
    {
        level.Cat.transform.position = new Vector3(3, 4, 0);
        CatLevel.Wait(0.02f);
        Assert.Equal(new Vector3(3, 4, -10), level.CameraControl.transform.position);
    }

    /// <summary>
    /// OpenPda leaves E held. Over 2 s the range grows to about 15 and marks the fan, and the fan's
    /// first child shows. Releasing E shrinks the range to zero within 0.6 s and clears the
    /// in-range flags.
    /// </summary>
    [Fact]
    public void HoldingEOpensTheRangeAndReleasingClosesIt()
    {
        level.OpenPda();
        Assert.True(level.Fan.isInRange && level.Robot.isInRange && level.Pda.isOpen);
        CatLevel.Wait(2f);
        Assert.InRange(level.ControlRange.transform.localScale.x, 14.9f, 15);
        Assert.True(level.Fan.transform.GetChild(0).gameObject.activeSelf);
        Input.Hold(KeyCode.E, false);
        CatLevel.Wait(0.6f);
        Assert.Equal(new Vector3(0, 0, 0), level.ControlRange.transform.localScale);
        Assert.False(level.Fan.isInRange || level.Pda.isOpen);
        Assert.False(level.Fan.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(370, level.VirtualCamera.transform.localPosition.x);
    }

    /// <summary>
    /// A stay contact from the range volume marks the device and shows its first child, and an exit
    /// contact undoes both.
    /// </summary>
    [Fact]
    public void RangeVolumeMarksADeviceWhileItStays()
    {
        level.Touch(level.RangeVolume, level.Fan.GetComponent<Collider>(), "OnTriggerStay");
        Assert.True(level.Fan.isInRange && level.Fan.transform.GetChild(0).gameObject.activeSelf);
        level.Touch(level.RangeVolume, level.Fan.GetComponent<Collider>(), "OnTriggerExit");
        Assert.False(level.Fan.isInRange || level.Fan.transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// The PDA starts at "3/5". Three gears would go past 5, but the text stops at "5/5", and each
    /// touched gear is destroyed, so Unity's null check makes it false.
    /// </summary>
    [Fact]
    public void GearsAddEnergyButNeverAboveMaxCost()
    {
        CatLevel.Wait(0.02f);
        Assert.Equal("3/5", level.Pda.CostText.text);
        for (var i = 0; i < 3; i++)
        {
            var gear = UnityEngine.Object.Instantiate(level.Gear, default, default);
            level.Touch(level.Pda, gear.GetComponent<Collider>());
            Assert.False(gear);
        }
        CatLevel.Wait(0.02f);
        Assert.Equal("5/5", level.Pda.CostText.text);

        // A gear taken while a device is linked: the refund fills the PDA no further than MaxCost.
        level.Link(level.Fan);
        for (var i = 0; i < 2; i++)
            level.Touch(level.Pda, UnityEngine.Object.Instantiate(level.Gear, default, default).GetComponent<Collider>());
        level.Fan.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(5, level.Pda.GetAvailable());
    }

    /// <summary>
    /// The first gear appears by 3.1 s at height 30 with x within ±10, and a second appears by 6.1
    /// s, so the cooldown is a little over 3 s.
    /// </summary>
    [Fact]
    public void SpawnerDropsAGearEveryCoolDown()
    {
        CatLevel.Wait(3.1f);
        var gear = UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "Gear(Clone)");
        Assert.InRange(gear.position.x, -10, 10);
        Assert.Equal(30, gear.position.y);
        CatLevel.Wait(3f);
        Assert.Equal(2, Count("Gear(Clone)"));
    }

    /// <summary>
    /// Hovering over the fan shows no panel while it is out of range. Opening the PDA shows the
    /// panel, and OnMouseExit hides it.
    /// </summary>
    [Fact]
    public void CostPanelShowsOnlyWhileTheDeviceIsInRange()
    {
        var panel = level.Fan.costPannel;
        Input.mousePosition = level.Fan.transform.position;
        CatLevel.Wait(0.02f);
        Assert.False(panel.activeSelf);
        level.OpenPda();
        Assert.True(panel.activeSelf);
        level.Fan.gameObject.SendMessage("OnMouseExit");
        Assert.False(panel.activeSelf);
    }

    /// <summary>
    /// The link sound starts on the click. After 1 s the bar is near half full, so the link
    /// completes near 2 s; the further 1.1 s wait takes it past that point.
    /// </summary>
    [Fact]
    public void ClickLinksAfterTheProgressBarAndClickAgainUnlinks()
    {
        level.OpenPda();
        level.Fan.gameObject.SendMessage("OnMouseDown");
        Assert.True(level.Fan.Sound.isPlaying);
        CatLevel.Wait(1f);
        var bar = level.ProgressBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>();
        Assert.True(level.ProgressBar.activeSelf);
        Assert.InRange(bar.value, 0.45f, 0.55f);
        Assert.False(level.Fan.IsConnected);
        // A second click during the wait starts no second link.
        level.Fan.gameObject.SendMessage("OnMouseDown");
        CatLevel.Wait(1.1f);
        // Energy goes from 3 to 1 when the link completes and stays 1 a second later, so a linked
        // device takes its cost once and keeps no running drain.
        Assert.True(level.Fan.IsConnected && level.Pda.ConnectSound.isPlaying);
        Assert.False(level.ProgressBar.activeSelf);
        Assert.Equal(1, level.Pda.GetAvailable());
        CatLevel.Wait(1f);
        Assert.Equal(1, level.Pda.GetAvailable());
        var line = level.Fan.GetComponent<LineRenderer>();
        // While the PDA is open the link line's end point follows the cat. Once E is released it
        // goes back to the fan's own position.
        Assert.Equal(Color.red, line.material.color);
        Assert.Equal(level.Cat.transform.position, line.GetPosition(1));
        Input.Hold(KeyCode.E, false);
        CatLevel.Wait(0.02f);
        Assert.Equal(level.Fan.transform.position, line.GetPosition(1));
        // Releasing E cleared isInRange, and unlinking needs an in-range click, so the flag is set
        // back by hand. The click refunds the 2, giving 3.
        level.Fan.isInRange = true;
        level.Fan.gameObject.SendMessage("OnMouseDown");
        Assert.False(level.Fan.IsConnected);
        Assert.True(level.Pda.DisConnectSound.isPlaying);
        Assert.Equal(3, level.Pda.GetAvailable());
    }

    /// <summary>
    /// The first click comes before the PDA is open, so the fan is out of range. The second comes
    /// with Available set to 1, below the fan's cost of 2. Neither links, plays a sound or spends
    /// energy.
    /// </summary>
    [Fact]
    public void LinkingOutOfRangeOrWithTooLittleEnergyDoesNothing()
    {
        level.Click(level.Fan);
        Assert.False(level.Fan.IsConnected || level.Fan.Sound.isPlaying);
        level.OpenPda();
        Program.Serialize(level.Pda, "Available", 1);
        level.Click(level.Fan);
        Assert.False(level.Fan.IsConnected || level.Fan.Sound.isPlaying);
        Assert.Equal(1, level.Pda.GetAvailable());
    }

    /// <summary>
    /// Two seconds after the link, the countdown shows "7" and the noise plays at a volume of 500 /
    /// 16 = 31.25.
    /// </summary>
    [Fact]
    public void LinkedAlarmCountsDownAndSounds()
    {
        level.Link(level.Alarm);
        CatLevel.Wait(2f);
        Assert.True(level.Alarm.CountDown.activeSelf);
        Assert.Equal("7", level.Alarm.CountDown.GetComponent<CountDown>().countDownText.text);
        Assert.True(level.Alarm.Noise.isPlaying);
        Assert.Equal(500f / (4 * 4), level.Alarm.Noise.volume);
    }

    /// <summary>
    /// Linking the fan turns on the wind, the "TurnOn" animator bool and the noise, and a second
    /// click turns all three off.
    /// </summary>
    [Fact]
    public void LinkedFanBlowsUntilUnlinked()
    {
        level.Link(level.Fan);
        Assert.True(level.Fan.Wind.activeSelf && level.Fan.GetComponent<Animator>().GetBool("TurnOn") && level.Fan.Noise.isPlaying);
        level.Click(level.Fan);
        Assert.False(level.Fan.Wind.activeSelf || level.Fan.GetComponent<Animator>().GetBool("TurnOn") || level.Fan.Noise.isPlaying);
    }

    /// <summary>
    /// While it shakes, the machine's scale differs from (2, 2, 2). By 1.1 s the scale is back to
    /// (2, 2, 2) and one spray has spawned at SCPoint moving up at 200. That spray is gone 0.5 s
    /// later.
    /// </summary>
    [Fact]
    public void LinkedWashingMachineShakesAndSpraysOncePerSecond()
    {
        level.Link(level.WashingMachine);
        Assert.NotEqual(new Vector3(2, 2, 2), level.WashingMachine.transform.localScale);
        Assert.True(level.WashingMachine.Noise.isPlaying);
        CatLevel.Wait(1.1f);
        Assert.Equal(new Vector3(2, 2, 2), level.WashingMachine.transform.localScale);
        var spray = UnityEngine.Object.FindObjectsOfType<Rigidbody>().Single(b => b.name == "Spray(Clone)");
        Assert.Equal(200, spray.velocity.y);
        Assert.Equal(level.WashingMachine.SCPoint.position, spray.transform.position);
        CatLevel.Wait(0.5f);
        Assert.Equal(0, Count("Spray(Clone)"));
    }

    /// <summary>
    /// The noise maker shakes away from scale (2, 2, 2) and sounds while linked, and stops sounding
    /// when clicked again.
    /// </summary>
    [Fact]
    public void LinkedNoiseMakerShakesAndSoundsUntilUnlinked()
    {
        level.Link(level.NoiseMaker);
        Assert.NotEqual(new Vector3(2, 2, 2), level.NoiseMaker.transform.localScale);
        Assert.True(level.NoiseMaker.Noise.isPlaying);
        level.Click(level.NoiseMaker);
        Assert.False(level.NoiseMaker.Noise.isPlaying);
    }

    /// <summary>
    /// A linked sprinkler turns on Jishui, Penshui and PenShuiSheng, and a second click turns all
    /// three off.
    /// </summary>
    [Fact]
    public void LinkedSprinklerSpraysUntilUnlinked()
    {
        level.Link(level.Sprinkler);
        Assert.True(level.Sprinkler.Jishui.activeSelf && level.Sprinkler.Penshui.activeSelf && level.Sprinkler.PenShuiSheng.isPlaying);
        level.Click(level.Sprinkler);
        Assert.False(level.Sprinkler.Jishui.activeSelf || level.Sprinkler.Penshui.activeSelf || level.Sprinkler.PenShuiSheng.isPlaying);
    }

    /// <summary>
    /// The linked screen opens. Once the cat touches it, the cat is removed from the guard's attack
    /// list, and later stay contacts with the guard no longer add it back.
    /// </summary>
    [Fact]
    public void PlayerInsideTheScreenIsHiddenFromTheGuard()
    {
        level.Link(level.Screen);
        Assert.True(level.Screen.GetComponent<Animator>().GetBool("Open"));
        level.Touch(level.Guard, level.CatCollider, "OnTriggerStay");
        Assert.Contains(level.Cat.transform, level.Guard.attackList);
        level.Touch(level.Screen, level.CatCollider);
        Assert.DoesNotContain(level.Cat.transform, level.Guard.attackList);
        level.Touch(level.Guard, level.CatCollider, "OnTriggerStay");
        Assert.DoesNotContain(level.Cat.transform, level.Guard.attackList);
    }

    /// <summary>
    /// At 0.5 s the drone is still on the ground. At 2.5 s it is between 10 and 40 high with x
    /// still -12.
    /// </summary>
    [Fact]
    public void LinkedDroneFliesUpTurnsAndAway()
    {
        level.Link(level.Drone);
        CatLevel.Wait(0.5f);
        Assert.Equal(0, level.Drone.transform.position.y);
        CatLevel.Wait(2f);
        Assert.InRange(level.Drone.transform.position.y, 10, 40);
        Assert.Equal(-12, level.Drone.transform.position.x);
        // One flight: up and turned 4 s after the link, away at x -120 after 9 s.
        CatLevel.Wait(2f);
        Assert.Equal(50, level.Drone.transform.position.y, 3);
        Assert.Equal(90, level.Drone.transform.rotation.eulerAngles.y, 1);
        CatLevel.Wait(5f);
        Assert.Equal(-120, level.Drone.transform.position.x, 3);
    }

    /// <summary>
    /// A cat touching the robot before the link makes it a Ride. Holding A then moves the robot at
    /// 8 with the cat pinned to CatRidePoint. Unlinking puts the cat at CatGetOff. After the cat
    /// leaves, a new link gives Remote with no rider.
    /// </summary>
    [Fact]
    public void RobotCarriesTheCatWhenLinkedWithItOnBoard()
    {
        level.Touch(level.Robot, level.CatCollider);
        level.Link(level.Robot);
        Assert.Equal(WorkingType.Ride, level.Robot.workingType);
        Assert.True(level.CatMovement.OnTheRobot && level.Robot.Noise.isPlaying);
        Input.Hold(KeyCode.A);
        CatLevel.Wait(0.1f);
        Assert.Equal(8, level.Robot.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(level.Robot.CatRidePoint.position, level.Cat.transform.position);
        Input.Hold(KeyCode.A, false);
        level.Click(level.Robot);
        Assert.False(level.CatMovement.OnTheRobot || level.Robot.Noise.isPlaying);
        Assert.Equal(level.Robot.CatGetOff.position, level.Cat.transform.position);
        level.Touch(level.Robot, level.CatCollider, "OnTriggerExit");
        level.Click(level.Robot);
        Assert.Equal(WorkingType.Remote, level.Robot.workingType);
        Assert.False(level.CatMovement.OnTheRobot);
    }

    /// <summary>
    /// With TurnRight set, the guard reaches x 35 facing 0 degrees with state 1 within 0.5 s. While
    /// "tou ting" plays, the guard keeps that position.
    /// </summary>
    [Fact]
    public void GuardPatrolsTowardItsSideAndStandsStillWhileListening()
    {
        level.Guard.TurnRight = true;
        CatLevel.Wait(0.5f);
        Assert.Equal(35, level.Guard.transform.position.x, 3);
        Assert.Equal(0, level.Guard.transform.rotation.eulerAngles.y);
        Assert.Equal(1, level.GuardAnimator.GetInteger("state"));
        level.GuardAnimator.Play("tou ting");
        CatLevel.Wait(0.5f);
        Assert.Equal(35, level.Guard.transform.position.x, 3);
    }

    /// <summary>
    /// The diamond is seen first, yet the cat becomes the target. The exclamation sign goes away
    /// within 0.6 s and state goes to 2. Catch is set within 3 s, and the cat's exit leaves only
    /// the diamond in the list.
    /// </summary>
    [Fact]
    public void GuardNoticesThePlayerGoesForTheNearestAndCatchesIt()
    {
        CatLevel.Wait(0.02f);
        level.Touch(level.Guard, level.Diamond.GetComponent<Collider>(), "OnTriggerStay");
        level.Touch(level.Guard, level.CatCollider, "OnTriggerStay");
        Assert.True(level.Guard.SurpriseSound.isPlaying && level.Guard.ExclamationSign.activeSelf);
        CatLevel.Wait(0.6f);
        Assert.False(level.Guard.ExclamationSign.activeSelf);
        Assert.Same(level.Cat.transform, level.Guard.targetPoint);
        Assert.Equal(2, level.GuardAnimator.GetInteger("state"));
        CatLevel.Wait(3f);
        Assert.True(level.GuardAnimator.GetBool("Catch"));
        level.Touch(level.Guard, level.CatCollider, "OnTriggerExit");
        Assert.Equal(new[] { level.Diamond.transform }, level.Guard.attackList);
    }

    /// <summary>
    /// The guard stops at speed 0 and sets Turnoff. Jumping the layer-1 "guan ji" state to 95% lets
    /// the next step unlink the fan, clear HasUsed and empty the list. One more step sends the
    /// guard back to pointA with state 0.
    /// </summary>
    [Fact]
    public void GuardSwitchesOffItsOnlyLinkedDeviceAndGoesBackOnPatrol()
    {
        level.Link(level.Fan);
        level.Touch(level.Guard, level.Fan.GetComponent<Collider>(), "OnTriggerStay");
        CatLevel.Wait(3f);
        Assert.Equal(0, level.Guard.speed);
        Assert.True(level.GuardAnimator.GetBool("Turnoff"));
        level.GuardAnimator.Play("guan ji", 1, 0.95f);
        CatLevel.Wait(0.02f);
        Assert.False(level.Fan.IsConnected || level.Fan.HasUsed);
        Assert.Empty(level.Guard.attackList);
        CatLevel.Wait(0.02f);
        Assert.Same(level.Guard.pointA, level.Guard.targetPoint);
        Assert.Equal(0, level.GuardAnimator.GetInteger("state"));
    }

    /// <summary>
    /// An unlinked fan is never added to the list. A linked one that gets unlinked is dropped from
    /// it.
    /// </summary>
    [Fact]
    public void GuardIgnoresAndDropsUnlinkedDevices()
    {
        level.Touch(level.Guard, level.Fan.GetComponent<Collider>(), "OnTriggerStay");
        Assert.Empty(level.Guard.attackList);
        level.Link(level.Fan);
        level.Touch(level.Guard, level.Fan.GetComponent<Collider>(), "OnTriggerStay");
        level.Click(level.Fan);
        Assert.Empty(level.Guard.attackList);
    }

    /// <summary>
    /// While its check area is in the wind, the guard's speed drops from 10 to 4 and "In the storm"
    /// is set. Leaving the wind restores both.
    /// </summary>
    [Fact]
    public void WindSlowsTheGuard()
    {
        level.Link(level.Fan);
        var wind = level.Fan.Wind.GetComponent<WindZone>();
        level.Touch(wind, level.CheckArea.GetComponent<Collider>(), "OnTriggerStay");
        Assert.Equal(4, level.Guard.speed);
        Assert.True(level.GuardAnimator.GetBool("In the storm"));
        level.Touch(wind, level.CheckArea.GetComponent<Collider>(), "OnTriggerExit");
        Assert.Equal(10, level.Guard.speed);
        Assert.False(level.GuardAnimator.GetBool("In the storm"));
    }

    /// <summary>
    /// With the cat on the stairs, W puts it at UpFloor and S at DownFloor.
    /// </summary>
    [Fact]
    public void StairsMoveThePlayerAndTheGuardBetweenFloors()
    {
        var up = level.UpStair.UpFloor.position;
        var down = level.UpStair.DownFloor.position;
        level.Touch(level.UpStair, level.CatCollider);
        Press(KeyCode.W);
        Assert.Equal(up, level.Cat.transform.position);
        Press(KeyCode.S);
        Assert.Equal(down, level.Cat.transform.position);

        // The guard is teleported by stair contact. The up stair sets TurnRight and sends it to
        // pointB facing 180. The down stair clears TurnRight and sends it to pointA, unless
        // HasStolen is set: then it goes to pointB and the down stair's box collider turns off.
        var guard = level.Guard.GetComponent<Collider>();
        level.Touch(level.UpStair, guard);
        Assert.Equal(up, level.Guard.transform.position);
        Assert.True(level.Guard.TurnRight);
        Assert.Same(level.Guard.pointB, level.Guard.targetPoint);
        Assert.Equal(180, level.Guard.transform.rotation.eulerAngles.y);
        level.Touch(level.DownStair, guard);
        Assert.Equal(down, level.Guard.transform.position);
        Assert.False(level.Guard.TurnRight);
        Assert.Same(level.Guard.pointA, level.Guard.targetPoint);
        level.DownStair.HasStolen = true;
        level.Touch(level.DownStair, guard);
        Assert.Same(level.Guard.pointB, level.Guard.targetPoint);
        Assert.False(level.DownStair.GetComponent<BoxCollider>().enabled);
    }

    /// <summary>
    /// The guard touching the diamond sets "GameOver".
    /// </summary>
    [Fact]
    public void GuardTouchingTheDiamondEndsTheGame()
    {
        level.Touch(level.Diamond, level.Guard.GetComponent<Collider>());
        Assert.True(level.GuardAnimator.GetBool("GameOver"));
    }

    /// <summary>
    /// Benpao sets speed 15, Daodi sets 0 and Qishen sets 10.
    /// </summary>
    [Fact]
    public void AnimationEventsSetTheGuardsSpeedAndStealTheGem()
    {
        level.AnimEvent.Benpao();
        Assert.Equal(15, level.Guard.speed);
        level.AnimEvent.Daodi();
        Assert.Equal(0, level.Guard.speed);
        level.AnimEvent.Qishen();
        Assert.Equal(10, level.Guard.speed);
        level.Guard.attackList.Add(level.Diamond.transform);
        level.GuardAnimator.SetBool("GameOver", true);
        // TouBaoShi1 turns off the check area and the guard and stops it. TouBaoShi2 turns them
        // back on, sets HasStolen, hides the diamond, clears GameOver and the list, and restores
        // speed 10.
        level.AnimEvent.TouBaoShi1();
        Assert.False(level.CheckArea.activeSelf || level.Guard.enabled);
        Assert.Equal(0, level.Guard.speed);
        level.AnimEvent.TouBaoShi2();
        Assert.True(level.CheckArea.activeSelf && level.Guard.enabled && level.DownStair.HasStolen);
        Assert.False(level.Diamond.gameObject.activeSelf || level.GuardAnimator.GetBool("GameOver"));
        Assert.Empty(level.Guard.attackList);
        Assert.Equal(10, level.Guard.speed);
    }

    /// <summary>
    /// Contact with the hit area shows the lose panel and turns off the cat.
    /// </summary>
    [Fact]
    public void HitAreaLosesTheGame()
    {
        level.Touch(level.HitArea, level.CatCollider);
        Assert.True(level.LosePanel.activeSelf);
        Assert.False(level.Cat.activeSelf);
    }

    /// <summary>
    /// "SwordScene" has build index 1, and loading it destroys the level's cat. Reloading keeps the
    /// current scene, and the next level after CatLevel is index 1.
    /// </summary>
    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        level.SceneControler.gameObject.SendMessage("LoadScene", "SwordScene");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(level.Cat);
        level.SceneControler.LoadFirstLevel();
        Assert.Equal("CatLevel", SceneManager.GetActiveScene().name);
        level.SceneControler.LoadNextLevel();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        level.SceneControler.ReLoadLevel();
        Assert.Equal("SwordScene", SceneManager.GetActiveScene().name);
    }
}
