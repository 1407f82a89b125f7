/*
 * Counts countDownTime down with frame time and displays it rounded down, so 4.5 shows as 4.
 */
using UnityEngine;
using UnityEngine.UI;

using static UnityEngine.Mathf;

using static System.Math;
using static System.Convert;

public class CountDown : MonoBehaviour
{
    public Text countDownText;//进入场景时，显示的倒计时数字
    public float countDownTime;//倒计时时间
    
    private void OnEnable()
    {
        countDownText.text = countDownTime.ToString();
    }


    void Update()
    {

        // Modulo 1 keeps only the fractional part, so a 1.2 s frame subtracts 0.2.
        countDownTime -= (Time.deltaTime % 1);
        //floor 返回小于或等于 a 的最近整数
        countDownText.text = System.Math.Floor(countDownTime).ToString();






    }
}
