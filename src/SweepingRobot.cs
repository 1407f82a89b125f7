/*
 * A device that is ridden or driven remotely. TurnOn picks the mode from whether the player is
 * inside its trigger: Ride when CatEnter is set, which also sets CatMovement.OnTheRobot, otherwise
 * Remote. While connected in Ride mode, LateUpdate moves the body from the horizontal axis and
 * pins the player to CatRidePoint; TurnOff clears the flag and puts a player still inside at
 * CatGetOff.
 */
using Cinemachine;
using UnityEngine;

public class SweepingRobot : SmartDevices
{
    public WorkingType workingType;
    public float moveSpeed;

    public Transform CatRidePoint;
    public Transform CatGetOff;

    private Vector2 moveInput;

    public bool CatEnter;

    private Rigidbody rb;

    public GameObject Player;

    [Header ("声音控制")]
    public AudioSource Noise;

    public float Distance;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CatEnter = true;
            Player = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CatEnter = false;
            Player = null;
        }
    }

    private void LateUpdate()
    {
        if (workingType == WorkingType.Ride && IsConnected)
        {
            moveInput.x = Input.GetAxis("Horizontal");
            // The axis is negated: input 1 with moveSpeed 4 gives x velocity -4. The current y
            // velocity is kept and z becomes 0.
            rb.velocity = new Vector3(-moveInput.x * moveSpeed, rb.velocity.y);
            // Running in LateUpdate, this placement comes after other scripts' Update moves for
            // the frame.
            Player.transform.position = CatRidePoint.transform.position;
            Debug.Log("骑乘状态");
        }
        else if (workingType == WorkingType.Remote && IsConnected)
        {
            Debug.Log("控制状态");
        }
    }

    public override void TurnOn()
    {
        // base is not called here, so HasUsed is left unchanged on this device.
        IsConnected = true;
        if (CatEnter)
        {
            workingType = WorkingType.Ride;
            FindObjectOfType<CatMovement>().OnTheRobot = true;
        }
        else
        {
            workingType = WorkingType.Remote;
        }
        Noise.Play();
    }

    public override void TurnOff()
    {
        IsConnected = false;
        FindObjectOfType<CatMovement>().OnTheRobot = false;
        if (Player != null) Player.transform.position = CatGetOff.transform.position;
        Noise.Stop();
    }
}
