using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The cat level, built from the scripts as the scene would be, with their fields set as the
/// scene sets them. The host's part drives it through these fields.
/// </summary>
public class CatLevel
{
    public readonly GameObject Cat, ProgressBar, ControlRange, VirtualCamera, Canvas, LosePanel, Gear;
    public readonly Collider CatCollider;
    public readonly CatMovement CatMovement;
    public readonly PDA Pda;
    public readonly CameraControl CameraControl;
    public readonly Range RangeVolume;
    public readonly SCGear GearSpawner;
    public readonly SceneControler SceneControler;
    public readonly Alarm Alarm;
    public readonly ElectricFan Fan;
    public readonly WashingMachine WashingMachine;
    public readonly OnlyNoise NoiseMaker;
    public readonly Sprinkler Sprinkler;
    public readonly Screen Screen;
    public readonly Drone Drone;
    public readonly SweepingRobot Robot;
    public readonly Enemy Guard;
    public readonly Animator GuardAnimator;
    public readonly AnimEvent AnimEvent;
    public readonly GameObject CheckArea;
    public readonly Stairs UpStair, DownStair;
    public readonly Diamond Diamond;
    public readonly HitArea HitArea;

    public CatLevel()
    {
        Host.Clear();
        SceneManager.buildScenes = Program.Scenes;
        SceneManager.LoadScene(0);

        Cat = Make("Cat", 0, 0, tag: "Player");
        CatCollider = Cat.AddComponent<BoxCollider>();
        Cat.AddComponent<Rigidbody>();
        Cat.AddComponent<Animator>();
        Cat.AddComponent<SpriteRenderer>();
        ControlRange = Make("ControlRange", 0, 0, Cat.transform);
        ControlRange.transform.localScale = new Vector3(0, 0, 0);
        Make("Sprite", 0, 0, Cat.transform);
        Make("Shadow", 0, -1, Cat.transform);
        ProgressBar = Make("ProgressBar", 0, 2, Cat.transform, active: false);
        Make("Fill", 0, 0, ProgressBar.transform).AddComponent<Slider>();
        RangeVolume = Make("Range", 0, 0, Cat.transform).AddComponent<Range>();
        CatMovement = Cat.AddComponent<CatMovement>();
        CatMovement.moveSpeed = 5;
        CatMovement.Slider = ProgressBar;

        VirtualCamera = Make("CM vcam", 0, 0);
        Canvas = Make("Canvas", 0, 0);
        SceneControler = Canvas.AddComponent<SceneControler>();
        LosePanel = Make("LosePanel", 0, 0, Canvas.transform, active: false);
        Pda = Cat.AddComponent<PDA>();
        Pda.ControlRange = ControlRange;
        Program.Serialize(Pda, "Available", 3);
        Program.Serialize(Pda, "MaxCost", 5);
        Pda.CostText = Make("CostText", 0, 0, Canvas.transform).AddComponent<Text>();
        Pda.Range = 20;
        Pda.cinemachineVirtualCamera = VirtualCamera.AddComponent<CinemachineVirtualCamera>();
        Pda.ConnectSound = Cat.AddComponent<AudioSource>();
        Pda.DisConnectSound = Cat.AddComponent<AudioSource>();

        var camera = Make("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraControl = camera.AddComponent<CameraControl>();
        CameraControl.player = Cat.transform;

        Alarm = Device<Alarm>(4, 1);
        var countDown = Make("CountDown", 0, 2, Alarm.transform, active: false);
        countDown.AddComponent<CountDown>().countDownText = countDown.AddComponent<Text>();
        countDown.GetComponent<CountDown>().countDownTime = 10;
        Alarm.CountDown = countDown;
        Alarm.Noise = Alarm.gameObject.AddComponent<AudioSource>();

        Fan = Device<ElectricFan>(8, 2);
        Fan.Wind = Make("Wind", 0, 0, Fan.transform, active: false);
        Fan.Wind.AddComponent<BoxCollider>();
        Fan.Wind.AddComponent<WindZone>();
        Fan.Noise = Fan.gameObject.AddComponent<AudioSource>();

        WashingMachine = Device<WashingMachine>(12, 2);
        WashingMachine.Spray = Make("Spray", 0, -100);
        WashingMachine.Spray.AddComponent<Rigidbody>();
        WashingMachine.SCPoint = Make("SCPoint", 0, 1, WashingMachine.transform).transform;
        WashingMachine.Noise = WashingMachine.gameObject.AddComponent<AudioSource>();

        NoiseMaker = Device<OnlyNoise>(16, 1);
        NoiseMaker.Noise = NoiseMaker.gameObject.AddComponent<AudioSource>();

        Sprinkler = Device<Sprinkler>(-4, 1);
        Sprinkler.Jishui = Make("Jishui", 0, -1, Sprinkler.transform, active: false);
        Sprinkler.Penshui = Make("Penshui", 0, 1, Sprinkler.transform, active: false);
        Sprinkler.PenShuiSheng = Sprinkler.gameObject.AddComponent<AudioSource>();

        Screen = Device<Screen>(-8, 2);
        Drone = Device<Drone>(-12, 3);

        Robot = Device<SweepingRobot>(-16, 2);
        Robot.moveSpeed = 8;
        Robot.CatRidePoint = Make("CatRidePoint", 0, 1, Robot.transform).transform;
        Robot.CatGetOff = Make("CatGetOff", 2, 0, Robot.transform).transform;
        Robot.Noise = Robot.gameObject.AddComponent<AudioSource>();

        var guard = Make("Guard", 30, 0, tag: "Enemy");
        guard.AddComponent<BoxCollider>();
        guard.AddComponent<Rigidbody>();
        var body = Make("Body", 0, 0, guard.transform);
        GuardAnimator = body.AddComponent<Animator>();
        CheckArea = Make("CheckArea", 0, 0, guard.transform, tag: "CheckArea");
        CheckArea.AddComponent<BoxCollider>();
        Guard = guard.AddComponent<Enemy>();
        Guard.anim = GuardAnimator;
        Guard.pointA = Make("pointA", -40, 0).transform;
        Guard.pointB = Make("pointB", 40, 0).transform;
        Guard.attackRange = 2;
        Guard.skillRange = 3;
        Guard.ExclamationSign = Make("ExclamationSign", 0, 3, guard.transform, active: false);
        Guard.QuestionSign = Make("QuestionSign", 0, 3, guard.transform, active: false);
        Guard.SurpriseSound = guard.AddComponent<AudioSource>();

        var upFloor = Make("UpFloor", -38, 20).transform;
        var downFloor = Make("DownFloor", -38, 0).transform;
        UpStair = Stair(-40, 0, stairType.GOINGUP, upFloor, downFloor);
        DownStair = Stair(-40, 20, stairType.GOINGDOWN, upFloor, downFloor);
        UpStair.DownStair = DownStair.DownStair = DownStair.gameObject;

        Diamond = Make("Diamond", -30, 20, tag: "Diamonds").AddComponent<Diamond>();
        Diamond.gameObject.AddComponent<BoxCollider>();

        AnimEvent = body.AddComponent<AnimEvent>();
        AnimEvent.CheckArea = CheckArea;
        AnimEvent.BaoShi = Diamond.gameObject;
        AnimEvent.Stair = DownStair.gameObject;

        HitArea = Make("HitArea", 0, 20).AddComponent<HitArea>();
        HitArea.LosePannel = LosePanel;

        Gear = Make("Gear", 0, -100, tag: "Gear");
        Gear.AddComponent<BoxCollider>();
        GearSpawner = Make("GearSpawner", 0, 30).AddComponent<SCGear>();
        GearSpawner.LeftPoint = Make("LeftPoint", -10, 30).transform;
        GearSpawner.RightPoint = Make("RightPoint", 10, 30).transform;
        GearSpawner.CoolDown = 3;
        GearSpawner.Gear = Gear;
    }

    private static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>A device with its in-range marker as its first child, cost text and panel, and sound.</summary>
    private T Device<T>(float x, int cost) where T : SmartDevices, new()
    {
        var go = Make(typeof(T).Name, x, 0, tag: "SmartDevices");
        go.transform.localScale = new Vector3(2, 2, 2);
        Make("InRange", 0, 1.5f, go.transform, active: false);
        var panel = Make("CostPanel", 0, 2, go.transform, active: false);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>();
        var device = go.AddComponent<T>();
        device.cost = cost;
        device.costPannel = panel;
        device.costText = panel.AddComponent<Text>();
        device.PlayerPosition = Cat.transform;
        device.Sound = go.AddComponent<AudioSource>();
        return device;
    }

    private Stairs Stair(float x, float y, stairType type, Transform upFloor, Transform downFloor)
    {
        var go = Make(type.ToString(), x, y);
        go.AddComponent<BoxCollider>();
        var stairs = go.AddComponent<Stairs>();
        stairs.type = type;
        stairs.UpFloor = upFloor;
        stairs.DownFloor = downFloor;
        return stairs;
    }

    public static void Wait(float seconds) => Host.Step(0.02f, (int)System.Math.Round(seconds / 0.02f));

    /// <summary>Holds E until the range has opened, marking the devices within it.</summary>
    public void OpenPda()
    {
        Input.Hold(KeyCode.E);
        Wait(0.6f);
    }

    /// <summary>Clicks a device as the mouse would, then waits out its 2 s link.</summary>
    public void Click(SmartDevices device)
    {
        Input.mousePosition = device.transform.position;
        device.gameObject.SendMessage("OnMouseDown");
        Wait(2.1f);
    }

    /// <summary>Opens the PDA and links a device.</summary>
    public void Link(SmartDevices device)
    {
        OpenPda();
        Click(device);
    }

    public void Touch(Component volume, Collider other, string message = "OnTriggerEnter") =>
        volume.gameObject.SendMessage(message, other);
}
