/*
 * Tracks the player's connection budget (Available out of MaxCost), shows it as text and opens a
 * control range with E. Each frame it handles the E key, refreshes the text, and raycasts from the
 * mouse so a smart device under the cursor can show its cost panel. SmartDevices reads
 * GetAvailable before connecting, then calls MakeConnection and ReleaseConnection; touching a Gear
 * adds one point.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PDA : MonoBehaviour
{
    public GameObject ControlRange;

    [SerializeField] private int Available;
    [SerializeField] private int MaxCost;
    public Text CostText;

    public float Range;

    [Header ("状态")] public bool isOpen;

    public CinemachineVirtualCamera cinemachineVirtualCamera;
    
    [Header ("音频控制")]
    public AudioSource DisConnectSound;
    public AudioSource ConnectSound;

    private void Update()
    {
        RangeControl();
        UIDisplay();


        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out var hit))
        {
            if (hit.transform.CompareTag("SmartDevices"))
            {
                hit.transform.gameObject.GetComponent<SmartDevices>().ShowCostPanel();
            }
        }
    }

    private void RangeControl()
    {
        // GetKey is true on every held frame, so a new scale tween and OnComplete are started each
        // frame, and each completion marks the SmartDevices within Range as in range.
        if (Input.GetKey(KeyCode.E))
        {
            ControlRange.transform.DOScale(new Vector3(15, 15, 1), 0.5f).OnComplete(() =>
            {
                foreach (var col in Physics.OverlapSphere(transform.position, Range))
                {
                    if (col.CompareTag("SmartDevices"))
                    {
                        col.transform.GetChild(0).gameObject.SetActive(true);
                        col.GetComponent<SmartDevices>().isInRange = true;
                    }
                }
            });
            isOpen = true;
        }


        if (Input.GetKeyUp(KeyCode.E))
        {
            // The clearing sphere is ten times wider (Range 5 gives radius 50), so devices marked
            // earlier are cleared even after the player has moved.
            ControlRange.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
            {
                foreach (var col in Physics.OverlapSphere(transform.position, Range*10))
                {
                    if (col.CompareTag("SmartDevices"))
                    {
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        col.GetComponent<SmartDevices>().isInRange = false;
                    }
                }
            });
            cinemachineVirtualCamera.transform.DOLocalMoveX(370,0.5f);
            isOpen = false;
        }
    }

    private void UIDisplay()
    {
        // For example Available 3 and MaxCost 5 display as "3/5".
        CostText.text = Available.ToString() + "/" + MaxCost.ToString();
    }

    public int GetAvailable()
    {
        return Available;
    }

    public void MakeConnection(int cost)
    {
        // No floor is applied here; SmartDevices checks GetAvailable() >= cost before it gets this
        // far.
        Available -= cost;
        ConnectSound.Play();
        Debug.Log("建立连接");
    }

    /// <summary>
    /// The refund fills Available no further than MaxCost.
    /// </summary>
    public void ReleaseConnection(int cost)
    {
        Available = Mathf.Min(Available + cost, MaxCost);
        DisConnectSound.Play();
        Debug.Log("断开连接");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Gear"))
        {
            Debug.Log("1111");
            Destroy(other.gameObject);
            // At the cap the gear is still destroyed but adds nothing, so with MaxCost 5 Available
            // stays 5.
            if (Available == MaxCost) return;
            Available += 1;
        }
    }
}
