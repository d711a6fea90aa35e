/*
 * Steps through the clips named "Take 001" followed by an index, one per click within 80 pixels of
 * dashi. The next step is only taken after the previously played clip has ended. Playing "Take
 * 001" again resets the index and the flash.
 */
using UnityEngine;

public class npwzControl : MonoBehaviour {
    public Animation controlAni;
    public GameObject dashi;
    public FlashingController dashiFlashControl;
    private int aniIdx = 0;
    private bool first = true;
    private string preAniStr = "Take 001";
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// preAniStr holds the last clip played, so the readiness check waits for that clip rather
		// than the intro.
		if((controlAni.IsPlaying(preAniStr) && controlAni[preAniStr].normalizedTime >= 1f) || !controlAni.isPlaying)
        {
            first = false;
            if (aniIdx + 1 < controlAni.GetClipCount())
            {
                dashiFlashControl.TurnOn();
            }
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(dashi.transform.position);
                float dis = Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - screenPos.x, 2) + Mathf.Pow(Input.mousePosition.y - screenPos.y, 2));
                if (aniIdx + 1 < controlAni.GetClipCount() && dis < 80)
                {
                    dashiFlashControl.TurnOff();
                    // Example: with four clips on the component, aniIdx + 1 < 4 allows indices 0
                    // to 2, so three clicks play "Take 0010", "Take 0011" and "Take 0012". The
                    // flash then stays off.
                    string playStr = "Take 001" + aniIdx.ToString();
                    controlAni.Play(playStr);
                    preAniStr = playStr;
                    aniIdx++;
                }
                // aniIdx only reaches 4 when the component holds at least five clips, and it then
                // wraps to 0.
                if(aniIdx == 4)
                {
                    aniIdx = 0;
                }
            }
        }
        if(!first && controlAni.IsPlaying("Take 001"))
        {
            first = true;
            aniIdx = 0;
            preAniStr = "Take 001";
            dashiFlashControl.TurnOff();
        }
    }
}
