/*
 * Moves a 3D rigidbody sideways from the Horizontal axis and turns the character and its Slider to
 * face the input. When OnTheRobot is set, only the facing is updated.
 */
using DG.Tweening;

using UnityEngine;

public class CatMovement : MonoBehaviour
{
    public float moveSpeed;
    public GameObject Slider;
    Rigidbody rb;
    Vector2 moveInput; 
    Animator anim;
    SpriteRenderer SR;

    public bool OnTheRobot;


    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        SR = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (!OnTheRobot)
        {
            Move();
            Flip();

        }
        else 
        {
            RobotMove();
        }


      
    }

    void RobotMove()
    {
        Flip();
    }

    void Move()
    {
        moveInput.x = Input.GetAxis("Horizontal");
        // The axis is negated, so positive input drives velocity toward -x. Vertical velocity is
        // kept and z is zeroed.
        rb.velocity = new Vector3(-moveInput.x * moveSpeed, rb.velocity.y,0);
        anim.SetFloat("Speed", Mathf.Abs(rb.velocity.x));

    }

    void Flip()
    {
        // moveInput is only refreshed in Move, so on the robot this reuses the last input that was
        // read.
        if(moveInput.x >0)
        {
            gameObject.transform.DORotate(new Vector3(0,0,0),0.5f);
            Slider.transform.localScale = new Vector3(-0.1f,0.2f,1);
        }
        else if(moveInput.x < 0)
        {
            gameObject.transform.DORotate(new Vector3(0,180,0), 0.5f);
            Slider.transform.localScale = new Vector3(0.1f, 0.2f, 1);
        }
    }
}
