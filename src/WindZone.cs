/*
 * While its parent device is connected and an object tagged CheckArea stays inside, slows that
 * object's parent Enemy to 4. It also sets In the storm on the Animator of that parent's first
 * child, and leaving clears both.
 */
using UnityEngine;

public class WindZone : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("CheckArea") && gameObject.transform.parent.GetComponent<SmartDevices>().IsConnected)
        {
            Debug.Log("芜湖111");
            other.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("In the storm",true);
            other.transform.parent.GetComponent<Enemy>().speed = 4;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any CheckArea leaving restores speed 10, whether or not the device is connected.
        if (other.CompareTag("CheckArea"))
        {
            other.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("In the storm", false);
            other.transform.parent.GetComponent<Enemy>().speed = 10;

        }
    }
}
