using UnityEngine;

/// <summary>
/// Connecting plays the spray sound and shows both water objects; disconnecting stops the sound and
/// hides them, after base updates the connection flag.
/// </summary>
public class Sprinkler : SmartDevices
{
    public GameObject Jishui;
    public GameObject Penshui;
    public AudioSource PenShuiSheng;

    private void Update()
    {
    }

    public override void TurnOn()
    {
        base.TurnOn();
        PenShuiSheng.Play();
        Jishui.SetActive(true);
        Penshui.SetActive(true);
    }

    public override void TurnOff()
    {
        base.TurnOff();
        PenShuiSheng.Stop();
        Jishui.SetActive(false);
        Penshui.SetActive(false);
    }
}
