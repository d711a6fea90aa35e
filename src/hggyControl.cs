using UnityEngine;

public class hggyControl : MonoBehaviour {
    public Animation controlAni;
    public GameObject women;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // && binds before ||, so a tap counts once Take 001 reaches its end or when nothing plays.
        if(controlAni.IsPlaying("Take 001") && controlAni["Take 001"].normalizedTime >= 1f || !controlAni.isPlaying)
        {
            if (Input.GetMouseButtonDown(0))
            {
                controlAni.Play("Take 0010");
            }
        }
	}
}
