/*
 * While "Take 001" has finished or nothing is playing, the moon flashes. A click within 80 pixels
 * of the moon's projected screen position stops the flash and plays "Take 0010".
 */
using UnityEngine;

public class phqyControl : MonoBehaviour {
    public Animation controlAni;
    public GameObject moon;
    public FlashingController moonFlashControl;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The normalizedTime check counts a "Take 001" that has reached its end as finished, even
        // while it still reports as playing.
        if (controlAni.IsPlaying("Take 001") && controlAni["Take 001"].normalizedTime >= 1f || !controlAni.isPlaying)
        {
            moonFlashControl.TurnOn();
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(moon.transform.position);
                float dis = Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - screenPos.x, 2) + Mathf.Pow(Input.mousePosition.y - screenPos.y, 2));
                if (dis < 80)
                {
                    moonFlashControl.TurnOff();
                    controlAni.Play("Take 0010");
                }
            }
        }
    }
}
