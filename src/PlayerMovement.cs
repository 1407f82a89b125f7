/*
 * Keyboard control for the 2D player. Update reads J timing, A and D releases, jumping, blocking
 * and attack input, and sets animator parameters. FixedUpdate applies horizontal velocity and
 * tests for ground. Holding J longer than LongPress makes the release a hard strike; a shorter
 * press advances a three-step combo counted in hitCount. StartAttack and EndAttack set the attack
 * flag that freezes Movement. The audio methods play a strike sound only if layer 1 is in the
 * matching state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 人物控制
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;

    public float pressInterval = 0.3f; //双击间隔
    [Header("移动状态")]
    public float speed;
    public float runSpeed;
    public float exStepDistance = 3f; //冲刺距离
    Rigidbody2D rgb;
    SpriteRenderer sr;
    Color originColor;
    private float pressATime;
    private float pressDTime;
    private float releaseATime;
    private float releaseDTime;
    public float jumpForce;


    private AnimatorStateInfo stateInfo;

   

    [Header("攻击状态")]
    public bool V_attack; //V键攻击
    public bool AtcKeyDown;
    public bool HardAtk;
    public bool attack; //可以攻击的状态
    public float PressTime; //按住J的时间
    public float StartTime; //开始按J的时间
    private float LongPress = 0.4f; //长按J的时间达到多少可以视作长按。
    public int hitCount; //攻击段数

    [Header("地面检测")]
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask groundLayer;

    [Header("状态检测")]
    public bool isGround;
    public bool isRun;
    public bool isJump;

    [SerializeField] private bool canJump;

    [Header("刀剑音效")]
    public AudioSource LightHit;
    public AudioSource HardHit;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            
            AtcKeyDown = true;
            StartTime = Time.time;




        }
        if (Input.GetKeyUp(KeyCode.J))
        {
            AtcKeyDown = false;
            // Key-up is handled before HandleInput in the same frame, so HandleInput sees HardAtk
            // for this release. Holding for 0.25 s gives a light attack; holding for 0.6 s gives a
            // hard one.
            PressTime = Time.time - StartTime;
            if (PressTime > LongPress)
            {

                HardAtk = true;

            }
            else
            {
                HardAtk = false;

            }
        }
        if (Input.GetKey(KeyCode.J))
        {
            // This running total is replaced by the measured time at key-up.
            PressTime += Time.deltaTime;


        }
        // Releases are read every frame here; a frame without a physics step would miss them in
        // Movement.
        if (Input.GetKeyUp(KeyCode.A))
        {
            releaseATime = Time.time; // 记录第2次松开A键的时间
            sr.color = originColor;
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            releaseDTime = Time.time; // 记录第2次松开D键的时间
            sr.color = originColor;
        }


        // Layer 1 is read once per frame into stateInfo for the combo checks; the Idle and Run
        // checks use layer 0.
        stateInfo = anim.GetCurrentAnimatorStateInfo(1); //获得动画状态


        HandleInput();
        // Jump runs after HandleInput, so a jump requested this frame is applied at once. isGround
        // comes from the last physics step.
        Jump();
    }

    private void Jump()
    {
        if (canJump)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            isJump = true;

            canJump = false;
        }
    }

    public void FixedUpdate()
    {
        Movement();
        PhysicsCheck();
    }

    private void PhysicsCheck()
    {
        // Any collider on groundLayer within checkRadius counts as ground.
        isGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, groundLayer);

        if (isGround)
        {
            isJump = false;
        }
    }


    /// <summary>
    /// 角色移动
    /// </summary>
    public void Movement()
    {
        if (attack)
        {
            // While an attack is in progress, the velocity is left as it is.
            return;
        }

        if (Input.GetKey(KeyCode.A))
        {
            pressATime = Time.time;
            // Double tap: release A at 2.0 s and hold it again at 2.2 s, and 0.2 ≤ 0.3 gives
            // runSpeed and a red tint. Restamping the release time on each physics step keeps the
            // run going while the key stays down.
            if (pressATime - releaseATime <= pressInterval)
            {
                rb.velocity = new Vector2(-runSpeed, rb.velocity.y); // 角色快速左移
                sr.color = new Color(1, 0, 0);
                releaseATime = Time.time; // 记录第2次松开A键的时间
            }
            else
            {
                rb.velocity = new Vector2(-speed, rb.velocity.y);
            }
        }
        // With neither key held, horizontal velocity is not changed here. If both keys are held, D
        // is applied last and wins.
        if (Input.GetKey(KeyCode.D))
        {
            pressDTime = Time.time;
            if (pressDTime - releaseDTime <= pressInterval)
            {
                rb.velocity = new Vector2(runSpeed, rb.velocity.y); // 角色快速右移
                sr.color = new Color(1, 0, 0);
                releaseDTime = Time.time; // 记录第2次松开D键的时间
            }
            else
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
            }
        }

    }


    private void HandleInput()
    {

        if (Input.GetButtonDown("Jump") && isGround)
        {
            canJump = true;
        }


        if (stateInfo.IsName("attack_a") || stateInfo.IsName("attack_b") || stateInfo.IsName("attack_c")) //状态机通过名字决属性，判断是否在攻击状态中
        {


            // Once any combo clip has played past its end, both the combo count and the animator
            // parameter return to 0.
            if (stateInfo.normalizedTime > 1f) //标准化时间，到达一个阈值
            {
                hitCount = 0;
                anim.SetInteger("attack", hitCount); //重归零
            }
        }

        // Only one of these branches acts on a release, because the light path leaves HardAtk
        // unchanged.
        if (!HardAtk)
        {
            if (Input.GetKeyUp(KeyCode.J))
            {
                HandleAttack();
                PressTime = 0;

            }




        }

        if (HardAtk)
        {
            if (Input.GetKeyUp(KeyCode.J))
            {
                // A hard strike fires only from Idle on layer 0. Otherwise HardAtk stays set until
                // the next release recomputes it.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    HandleHAttack();
                    PressTime = 0;
                    HardAtk = false;
                }

            }
        }




        HandleBlock();

        HandleVectorAttack();
    }

    void HandleAttack()
    {
        // The first hit starts only from Idle on layer 0 with W up. Later steps need the previous
        // clip to be under 95% played.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && hitCount == 0 && V_attack == false) //在移动模式下并且hitcount等于0（只能这样）
        {
            hitCount = 1; //变成1
            anim.SetInteger("attack", hitCount);
        }
        else if (stateInfo.IsName("attack_a") && hitCount == 1 && stateInfo.normalizedTime < 0.95f && V_attack == false) //在a模式下并且状态时间小于95%
        {
            // Steps 2 and 3 only raise hitCount; GoToNextAttackAction is what writes them to the
            // animator.
            hitCount = 2; //hitcount变成2；
        }
        else if (stateInfo.IsName("attack_b") && hitCount == 2 && stateInfo.normalizedTime < 0.95f && V_attack == false) //在b的时间下，以此类推
        {
            hitCount = 3;
        }
    }

    void HandleHAttack()
    {
        anim.SetTrigger("HardSrike");
    }

    void HandleVectorAttack()
    {
       
        if (Input.GetKeyDown(KeyCode.W))
        {
            V_attack = true;
        }

        if (Input.GetKeyUp(KeyCode.W))
        {
            V_attack = false;
        }

        // While W is held, a J press triggers V_slash, and the combo checks refuse to start
        // because V_attack is set.
        if (V_attack && Input.GetKeyDown(KeyCode.J))
        {
            anim.SetTrigger("V_slash");
        }

        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Run") && Input.GetKeyDown(KeyCode.J))
        {
            anim.SetTrigger("dash");
        }

        

    }

    void HandleBlock()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            anim.SetBool("block", true);
        }
        if (Input.GetKeyUp(KeyCode.K))
        {
            anim.SetBool("block", false);
        }
    }

    void GoToNextAttackAction() //返回下一段攻击动作
    {
        anim.SetInteger("attack", hitCount);
    }


    public void StartAttack()
    {
        attack = true;
    }


    public void EndAttack()
    {
        attack = false;
    }

    public void PlayHardHitAudio()
    {
        if(anim.GetCurrentAnimatorStateInfo(1).IsName("HardStrike"))
        {
            HardHit.Play();
        }
        else
        {
            HardHit.Stop();
        }
    }

    public void PlayLightHitAudio()
    {
        if (anim.GetCurrentAnimatorStateInfo(1).IsName("attack_a") || anim.GetCurrentAnimatorStateInfo(1).IsName("attack_b") || anim.GetCurrentAnimatorStateInfo(1).IsName("attack_c"))
        {
            LightHit.Play();
        }
        else
        {
            LightHit.Stop();

        }
        
    }
}
