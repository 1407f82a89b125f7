using UnityEngine;

using static Unity.Mathematics.math;

public class Glider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
