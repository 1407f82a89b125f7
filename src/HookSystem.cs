/*
 * Grappling hook for the 2D player. Each frame it casts a ray from Grapple_Gun toward the mouse. A
 * click or F on a wall tagged Upwall tweens HookPoint to the hit point over 0.3 s, and then sets
 * the body's velocity toward it. LateUpdate draws the LineRenderer from the player to HookPoint
 * while the mouse is held, and collapses it on release. hasWall links the two: a hit on Upwall
 * sets it, and a click that hits nothing clears it.
 */
using DG.Tweening;

using UnityEngine;

public class HookSystem : MonoBehaviour
{
    private Vector3 targetpos;

    [SerializeField] private float maxDist;

    LineRenderer linerenderer;

    [SerializeField] private Gradient redColor;

    [SerializeField] private Gradient greenColor;

    private Rigidbody2D rb;

    public Transform Grapple_Gun;

    public float DashSpeed;

    PlayerMovement pm;

    [SerializeField]bool hasWall;

    public Transform HookPoint;

    [SerializeField]
    private Vector3 targetPos;
    void Start()
    {
        linerenderer = GetComponent<LineRenderer>();
        rb = GetComponent<Rigidbody2D>();
        pm = GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        HookPoint.transform.position = gameObject.transform.position;


        targetPos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);

        // The direction is measured from the player's position, while the ray starts at
        // Grapple_Gun. It is normalised so that DashSpeed alone sets the launch speed.
        Vector2 direction = targetPos - transform.position;
        direction = direction.normalized;

        RaycastHit2D hitinfo = Physics2D.Raycast(Grapple_Gun.position, direction, maxDist);
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.F))
        {
            if(hitinfo.collider != null)
            {
                Debug.Log("检测成功！！" + hitinfo.collider.tag);
                // A hit on a collider with another tag leaves hasWall and the line colour as they
                // were.
                if (hitinfo.collider.tag == "Upwall")
                {
                    hasWall = true;
                    Debug.DrawLine(transform.position, hitinfo.point, Color.green, 1000f);
                    linerenderer.colorGradient = greenColor;
                    // The id "hook" lets LateUpdate kill this tween on release.
                    HookPoint.DOLocalMove(new Vector3(hitinfo.point.x, hitinfo.point.y, 0), 0.3f).SetId("hook").OnComplete(() =>
                    {
                        // The dash fires only if the hook ended within 0.01 of the hit point, and
                        // it uses the direction captured at click time.
                        if(Vector2.Distance(hitinfo.point,HookPoint.transform.position) <0.01f)
                        {
                            rb.velocity = direction * DashSpeed;

                        }
                    });
                }
            }
            else 
            {
                hasWall = false;
            }
            
        }
    
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            DOTween.Kill("hook");
            HookPoint.transform.position = gameObject.transform.position; 
            linerenderer.SetPosition(0, transform.position);
            linerenderer.SetPosition(1, transform.position);
        }
        // Only the mouse button, not F, draws and releases the line.
        if (Input.GetMouseButton(0) && hasWall)
        {
            linerenderer.SetPosition(1, HookPoint.transform.position);
            linerenderer.SetPosition(0, transform.position);
        }
    }
}
