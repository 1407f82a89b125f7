/*
 * Every frame, moves the camera to the player's x and y, with z held at -10.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform player;
    private void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y, -10);
    }
}
