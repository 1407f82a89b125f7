/*
 * Base for connectable devices. A click in range with enough PDA budget starts a two-second
 * connection shown on a slider under the cat, then pays the cost and calls TurnOn; a click on a
 * connected device in range refunds the cost and calls TurnOff. Each frame a red line runs to
 * PlayerPosition while connected and the PDA is open, otherwise the line collapses to a point.
 * Subclasses override TurnOn and TurnOff to add their own effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmartDevices : MonoBehaviour
{
    [SerializeField] public int cost;
    public Text costText;
    public GameObject costPannel;

    [Header ("画线")] public Transform PlayerPosition;


    private LineRenderer linerenderer;

    [Header ("状态")] public bool isInRange;
    public bool IsConnected;
    public bool HasUsed;
    public DevicesType devicesType;

    [Header ("进度条")] [SerializeField] private Slider ProcessBar;

    private float FillAmount;

    [SerializeField] private bool isClicked;

    [SerializeField] private GameObject Sliderr;

    public AudioSource Sound;
    // Start is called before the first frame update

    private void Start()
    {
        // A LineRenderer has two positions by default, matching the indices 0 and 1 set in Update.
        gameObject.AddComponent<LineRenderer>();
        linerenderer = GetComponent<LineRenderer>();
        linerenderer.sortingOrder = 1;
        linerenderer.startWidth = 0.1f;
        linerenderer.endWidth = 0.1f;
        linerenderer.material = new Material(Shader.Find("Sprites/Default"));
        linerenderer.material.color = Color.red;
        costText.text = cost.ToString();
    }

    // Update is called once per frame
    private void Update()
    {
        if (IsConnected && FindObjectOfType<PDA>().isOpen)
        {
            linerenderer.SetPosition(0, gameObject.transform.position);
            linerenderer.SetPosition(1, PlayerPosition.position);
        }
        else
        {
            linerenderer.SetPosition(0, gameObject.transform.position);
            linerenderer.SetPosition(1, gameObject.transform.position);
        }

        if (isClicked)
        {
            // Rises by 0.5 per second, so it reaches 1.0 after about two seconds, the same delay
            // WaitFor waits.
            FillAmount += Time.deltaTime / 2;
            ProcessBar.value = FillAmount;
        }
        else
        {
            FillAmount = 0;
        }
    }

    public void ShowCostPanel()
    {
        // PDA calls this each frame for the device under the cursor, so panel visibility follows
        // isInRange.
        if (isInRange)
        {
            costPannel.SetActive(true);
        }
        else
        {
            costPannel.SetActive(false);
        }
    }

    private void OnMouseExit()
    {
        costPannel.SetActive(false);
    }

    private void OnMouseDown()
    {
        // Cost is checked now but paid only after the two-second delay; a click during it is ignored.
        if (!IsConnected && !isClicked && FindObjectOfType<PDA>().GetAvailable() >= cost && isInRange)
        {
            Sound.Play();
            // The slider is child 0 of child 3 of the CatMovement object; both are fetched again
            // on each click and cleared in WaitFor.
            ProcessBar =
                FindObjectOfType<CatMovement>().gameObject.transform.GetChild(3).gameObject.transform.GetChild(0)
                    .GetComponent<Slider>();
            Sliderr = FindObjectOfType<CatMovement>().gameObject.transform.GetChild(3).gameObject;
            StartCoroutine(WaitFor());
        }
        else if (IsConnected && isInRange)
        {
            // Disconnecting needs the device in range; the refund is capped at MaxCost inside
            // ReleaseConnection.
            FindObjectOfType<PDA>().ReleaseConnection(cost);
            TurnOff();
        }
    }

    IEnumerator WaitFor()
    {
        Sliderr.SetActive(true);
        isClicked = true;
        yield return new WaitForSeconds(2f);
        // The cost is charged only now, after the delay, using the budget as it stands at this
        // point.
        FindObjectOfType<PDA>().MakeConnection(cost);
        TurnOn();
        isClicked = false;
        ProcessBar.value = 0;
        Sliderr.SetActive(false);
        ProcessBar = null;
        Sliderr = null;
    }


    public virtual void TurnOn()
    {
        // HasUsed is set on connect; TurnOff here leaves it alone, and Enemy.TurnOff is the shown
        // code that clears it.
        IsConnected = true;
        HasUsed = true;
    }

    public virtual void TurnOff()
    {
        IsConnected = false;
    }
}
