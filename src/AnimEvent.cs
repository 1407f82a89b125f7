/*
 * Public hooks that act on whichever Enemy FindObjectOfType returns, looking it up again on every
 * call. Qishen, Daodi and Benpao set its speed to 10, 0 and 15, while TouBaoShi1 freezes it and
 * TouBaoShi2 undoes that and marks the Stairs as stolen.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour
{
    public GameObject CheckArea;
    public GameObject BaoShi;
    public GameObject Stair;


    public void Qishen()
    {
        FindObjectOfType<Enemy>().speed = 10;
    }

    public void Daodi()
    {
        FindObjectOfType<Enemy>().speed = 0;
    }

    public void Benpao()
    {
        FindObjectOfType<Enemy>().speed = 15;
    }

    public void TouBaoShi1()
    {
        CheckArea.SetActive(false);
        FindObjectOfType<Enemy>().GetComponent<Enemy>().enabled = false;
        FindObjectOfType<Enemy>().speed = 0;
    }

    public void TouBaoShi2()
    {
        CheckArea.SetActive(true);
        FindObjectOfType<Enemy>().GetComponent<Enemy>().enabled = true;
        BaoShi.SetActive(false);
        FindObjectOfType<Enemy>().transform.GetComponent<Enemy>().TurnRight = false;
        Stair.transform.GetComponent<Stairs>().HasStolen = true;
        // Emptying attackList means the enemy has no chase targets when it resumes.
        FindObjectOfType<Enemy>().transform.GetComponent<Enemy>().attackList.Clear();
        FindObjectOfType<Enemy>().speed = 10;
        FindObjectOfType<Enemy>().transform.GetChild(0).GetComponent<Animator>().SetBool("GameOver", false);
    }
}
