using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The project's start: plays the engine's part on the two scenes (builds them, steps frames,
/// gives input and the messages that physics, the mouse and the animator would) and prints what
/// came out.
/// </summary>
public static class Program
{
    /// <summary>The scenes in build order.</summary>
    public static readonly string[] Scenes = { "CatLevel", "SwordScene" };

    /// <summary>Sets a private serialized field, as the engine does when it loads the scene.</summary>
    public static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Main()
    {
        var level = new CatLevel();
        CatLevel.Wait(0.1f);
        Console.WriteLine($"energy {level.Pda.CostText.text}");
        level.OpenPda();
        level.Click(level.Fan);
        Console.WriteLine($"fan linked: {level.Fan.IsConnected}, wind {level.Fan.Wind.activeSelf}; energy {level.Pda.CostText.text}");
        level.Touch(level.Guard, level.Fan.GetComponent<Collider>(), "OnTriggerStay");
        while (level.Guard.speed > 0) CatLevel.Wait(0.02f);
        Console.WriteLine($"guard at x {level.Guard.transform.position.x}, speed {level.Guard.speed}, list [{string.Join(", ", level.Guard.attackList.ConvertAll(t => t.name))}]");
        level.GuardAnimator.Play("guan ji", 1, 0.95f);
        CatLevel.Wait(0.04f);
        Console.WriteLine($"fan linked: {level.Fan.IsConnected}; guard speed {level.Guard.speed}, list [{string.Join(", ", level.Guard.attackList.ConvertAll(t => t.name))}]");

        var sword = new SwordScene();
        CatLevel.Wait(0.5f);
        Input.Hold(KeyCode.D);
        CatLevel.Wait(0.2f);
        Console.WriteLine($"swordsman walks: velocity {sword.Body.velocity}, on the ground {sword.Movement.isGround}");
        Input.Hold(KeyCode.D, false);
        SwordScene.Tap(KeyCode.Space);
        Console.WriteLine($"jump: velocity {sword.Body.velocity}");
        sword.Animator.Play("Idle");
        SwordScene.Tap(KeyCode.J);
        Console.WriteLine($"light attack: combo step {sword.Animator.GetInteger("attack")}");
        Input.mousePosition = sword.Wall.transform.position;
        Input.Hold(KeyCode.Mouse0);
        CatLevel.Wait(0.2f);
        Console.WriteLine($"hook to the wall: line to {sword.Swordsman.GetComponent<LineRenderer>().GetPosition(1)}");
        CatLevel.Wait(0.2f);
        Console.WriteLine($"arrived: dash velocity {sword.Body.velocity}");
    }
}
