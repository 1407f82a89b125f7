/*
 * When the Player-tagged object enters the trigger, shows LosePannel and deactivates that player
 * object.
 */
using UnityEngine;

public class HitArea : MonoBehaviour
{
    public GameObject LosePannel;
   

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LosePannel.SetActive(true);
            Debug.Log("11");


            other.gameObject.SetActive(false);
        }
    }
}
