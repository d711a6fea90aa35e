/*
 * Runs a tap-to-choose cycle. Once "Take 001" has finished, or nothing is playing while the first
 * flag is set, both objects flash. A click within 80 pixels of either one's projected screen
 * position then plays the clip for the nearer object. When that clip stops, a three-second
 * countdown replays "Take 001". While "Take 001" plays, the flashes and all flags are reset so the
 * cycle can repeat.
 */
using UnityEngine;

public class lfxzControl : MonoBehaviour {
    public Animation controlAni;
    public GameObject baise, fahai;
    public FlashingController baiseFlashControl, fahaiFlashControl;
    private bool isTake = false;
    private bool first = true;
    /// <summary>
    /// Zero or less means no countdown is running, and a positive value is the seconds left before
    /// the intro replays.
    /// </summary>
    private float nextCd = -1;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (controlAni.IsPlaying("Take 001") && controlAni["Take 001"].normalizedTime >= 1f || !controlAni.isPlaying && first)
        {
            baiseFlashControl.TurnOn();
            fahaiFlashControl.TurnOn();
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 screenPos1 = Camera.main.WorldToScreenPoint(baise.transform.position);
                float dis1 = Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - screenPos1.x, 2) + Mathf.Pow(Input.mousePosition.y - screenPos1.y, 2));
                Vector3 screenPos2 = Camera.main.WorldToScreenPoint(fahai.transform.position);
                float dis2 = Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - screenPos2.x, 2) + Mathf.Pow(Input.mousePosition.y - screenPos2.y, 2));
                if (dis1 < 80 || dis2 < 80)
                {
                    first = false;
                    baiseFlashControl.TurnOff();
                    fahaiFlashControl.TurnOff();
                    // Example: dis1 = 30 and dis2 = 60 plays "Take 0012", the clip for baise. A
                    // tie plays "Take 0011".
                    if (dis2 > dis1)
                    {
                        controlAni.Play("Take 0012");
                    }
                    else
                    {
                        controlAni.Play("Take 0011");
                    }
                    isTake = true;
                }
            }
        }
        if (!controlAni.isPlaying && isTake)
        {
            isTake = false;
            nextCd = 3;
        }
        if (nextCd > 0)
        {
            nextCd -= Time.deltaTime;
            if (nextCd <= 0)
            {
                controlAni.Play("Take 001");
                nextCd = 0;
            }
        }
        if (controlAni.IsPlaying("Take 001"))
        {
            baiseFlashControl.TurnOff();
            fahaiFlashControl.TurnOff();
            first = true;
            isTake = false;
            nextCd = 0;
        }
    }
}
