/*
 * A trigger zone that marks smart devices inside it as in range and shows their first child, then
 * clears both when they leave.
 */
using UnityEngine;

public class Range : MonoBehaviour
{
    private void OnTriggerStay(Collider collision)
    {
        if (collision.CompareTag("SmartDevices"))
        {
            collision.transform.GetChild(0).gameObject.SetActive(true);
            collision.GetComponent<SmartDevices>().isInRange = true;
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.CompareTag("SmartDevices"))
        {
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.GetComponent<SmartDevices>().isInRange = false;
        }
    }
}
