/*
 * Waits until "Take 001" has finished, or until nothing is playing while the first flag is set,
 * and then makes every flash controller flash. A click within 80 pixels of yinfu's screen position
 * stops the flashing and plays "Take 0010". When that clip stops, a two-second countdown replays
 * "Take 001", which restores the starting state.
 */
using UnityEngine;
using Vuforia;

public class llwyControl : MonoBehaviour {
    public Animation controlAni;
    public GameObject yinfu;
    public FlashingController[] flashControls;
    private bool isTake = false;
    private bool first = true;
    private float nextCd = -1;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // && binds tighter than ||, so the first flag only gates the idle case and not the
        // finished-intro case.
        if (controlAni.IsPlaying("Take 001") && controlAni["Take 001"].normalizedTime >= 1f || !controlAni.isPlaying && first)
        {
            for (int i = 0; i < flashControls.Length; ++i)
            {
                flashControls[i].TurnOn();
            }
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(yinfu.transform.position);
                // This is the straight-line pixel distance between the cursor and the object's
                // projected centre.
                float dis = Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - screenPos.x, 2) + Mathf.Pow(Input.mousePosition.y - screenPos.y, 2));
                if (dis < 80)
                {
                    first = false;
                    controlAni.Play("Take 0010");
                    for (int i = 0; i < flashControls.Length; ++i)
                    {
                        flashControls[i].TurnOff();
                    }
                    isTake = true;
                }
            }
        }
        if (!controlAni.isPlaying && isTake)
        {
            isTake = false;
            nextCd = 2;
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
        // The !first guard makes this reset run once, on the first frame the replayed intro is
        // seen, because it sets first back to true.
        if (!first && controlAni.IsPlaying("Take 001"))
        {
            for (int i = 0; i < flashControls.Length; ++i)
            {
                flashControls[i].TurnOff();
            }
            first = true;
            isTake = false;
            nextCd = 0;
        }


    }


}
