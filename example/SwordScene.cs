using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The sword scene, built from the scripts as the scene would be, with their fields set as the
/// scene sets them. The host's part drives it through these fields.
/// </summary>
public class SwordScene
{
    public const int GroundLayer = 8;
    public readonly GameObject Swordsman, HookPoint, JuheSlider, ZJWZPos, Ground, Wall;
    public readonly Rigidbody2D Body;
    public readonly Animator Animator;
    public readonly PlayerMovement Movement;
    public readonly PlayerAnimation Animation;
    public readonly HookSystem Hook;

    public SwordScene()
    {
        Host.Clear();
        SceneManager.buildScenes = Program.Scenes;
        SceneManager.LoadScene(1);

        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Ground = Make("Ground", 0, -2, 100, 2);
        Ground.layer = GroundLayer;
        Wall = Make("Wall", 10, 5, 2, 10);
        Wall.tag = "Upwall";

        Swordsman = new GameObject("Swordsman") { tag = "Player" };
        Body = Swordsman.AddComponent<Rigidbody2D>();
        Animator = Swordsman.AddComponent<Animator>();
        Swordsman.AddComponent<SpriteRenderer>();
        Swordsman.AddComponent<LineRenderer>();
        var groundCheck = new GameObject("GroundCheck").transform;
        groundCheck.parent = Swordsman.transform;
        groundCheck.localPosition = new Vector3(0, -1, 0);
        var gun = new GameObject("Grapple_Gun").transform;
        gun.parent = Swordsman.transform;

        Movement = Swordsman.AddComponent<PlayerMovement>();
        Movement.speed = 5;
        Movement.runSpeed = 10;
        Movement.jumpForce = 12;
        Movement.groundCheck = groundCheck;
        Movement.checkRadius = 0.2f;
        Movement.groundLayer = 1 << GroundLayer;
        Movement.LightHit = Swordsman.AddComponent<AudioSource>();
        Movement.HardHit = Swordsman.AddComponent<AudioSource>();

        var canvas = new GameObject("Canvas").transform;
        JuheSlider = new GameObject("JuheSlider");
        JuheSlider.transform.parent = canvas;
        JuheSlider.AddComponent<Slider>();
        JuheSlider.SetActive(false);
        ZJWZPos = new GameObject("ZJWZPos");
        ZJWZPos.transform.parent = JuheSlider.transform;
        ZJWZPos.AddComponent<RectTransform>();
        Animation = Swordsman.AddComponent<PlayerAnimation>();
        Animation.JuheSlider = JuheSlider;
        Animation.ZJWZPos = ZJWZPos;

        HookPoint = new GameObject("HookPoint");
        Hook = Swordsman.AddComponent<HookSystem>();
        Hook.Grapple_Gun = gun;
        Hook.HookPoint = HookPoint.transform;
        Hook.DashSpeed = 30;
        Program.Serialize(Hook, "maxDist", 20f);
        Program.Serialize(Hook, "redColor", new Gradient());
        Program.Serialize(Hook, "greenColor", new Gradient());
    }

    /// <summary>A box with a 2D collider.</summary>
    private static GameObject Make(string name, float x, float y, float width, float height)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<Collider2D>();
        return go;
    }

    /// <summary>Presses a key for one frame and lets it go in the next.</summary>
    public static void Tap(KeyCode key)
    {
        Input.Hold(key);
        Host.Step();
        Input.Hold(key, false);
        Host.Step();
    }
}
