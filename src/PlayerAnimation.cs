/*
 * Feeds the 2D player's animator with speed, vertical velocity and ground state, flips by
 * horizontal velocity, and reloads the scene on R. Pressing L during Nadao shows JuheSlider and
 * toggles Badao. While Badao is set, StartTime fills the slider, and J compares the slider value
 * with the target JuHePosX placed by TheBestTimeToJuHe.
 */
using UnityEngine;
using UnityEngine.UI;

using static Unity.Mathematics.math;
using UnityEngine.SceneManagement;


public class PlayerAnimation : MonoBehaviour
{
    Animator anim; //创造一个动画组件的对象

    Rigidbody2D rb;


    PlayerMovement controller;

    public GameObject JuheSlider;

    public float StartTime; //开始按的时间

    public bool Badao; //按下L开始播放动画

    public GameObject ZJWZPos;//最近位置的物体

    public float JuHePosX; //聚合条的位置

    public float ZuiHouWeiZhi;//松开时聚合条的位置放下。

    public bool ShouDao;//聚合失败时的位置


    private void Start()
    {
        anim = GetComponent<Animator>(); //赋值动画组键的值，相当于我拿住它了。
        rb = GetComponent<Rigidbody2D>();


        controller = GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (Input.GetKeyDown(KeyCode.L))
        {

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Nadao"))
            {
                JuheSlider.SetActive(true);


                // KaiShiJuHe does not clear Badao, so after J the timer restarts from zero with
                // the slider hidden, until L toggles it off during Nadao.
                Badao = !Badao;



            }
        }

        anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));
        anim.SetFloat("velocityY",rb.velocity.y);
        anim.SetBool("ground", controller.isGround);

        Flip();

        if(Badao)
        {
            anim.SetTrigger("Baodao");
            StartTime += Time.deltaTime;

            JuheSlider.GetComponent<Slider>().value = StartTime;

            if (Input.GetKeyDown(KeyCode.J))
            {
                ZuiHouWeiZhi = JuheSlider.GetComponent<Slider>().value; //松开时的位置值


                KaiShiJuHe();



            }
        }

       
       
    }

    void KaiShiJuHe()
    {
       
        StartTime = 0;

        int J = 0;//J的随机数








        JuheSlider.SetActive(false);


        Debug.Log(ZuiHouWeiZhi);
        Debug.Log(JuHePosX);
        Debug.Log("两者的差：" + (JuHePosX - ZuiHouWeiZhi));


        // Example: a target of 0.62 and a release at 0.60 differ by 0.02, which is a hit; a
        // release at 0.70 differs by 0.08, which is a miss.
        if (System.Math.Abs(JuHePosX - ZuiHouWeiZhi) < 0.05f)
        {
            // Integer Range excludes the maximum, so a hit yields 1 to 4 and a miss always yields
            // 5.
            J = UnityEngine.Random.Range(1, 5);


        }
        else
        {


            J = 5;
        }

        Debug.Log(J);

        anim.SetInteger("JuHe", J);
    }




    private void FixedUpdate()
    {
        
    }

    void Flip()
    {
        if (rb.velocity.x > 0)
        {
            // 如果角色向右移动，则面向右方向
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (rb.velocity.x < 0)
        {
            // 如果角色向左移动，则面向左方向
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    public void TheBestTimeToJuHe()
    {

        // Integer Range gives 30 to 99, so the target lies between 0.30 and 0.99.
        JuHePosX = UnityEngine.Random.Range(30, 100) / 100f;



        // Equal min and max anchors with a zero offset pin the marker at that fraction of its
        // parent's width, centred vertically.
        ZJWZPos.GetComponent<RectTransform>().anchorMax = new Vector2(JuHePosX, 0.5f);
        ZJWZPos.GetComponent<RectTransform>().anchorMin = new Vector2(JuHePosX, 0.5f);
        ZJWZPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
    }
}
