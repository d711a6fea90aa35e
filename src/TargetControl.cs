/*
 * Each frame, shows either the video object or all target objects, never both, depending on an
 * index set from a string message: 0 shows only the video, and any other value shows only the
 * targets.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetControl : MonoBehaviour {
    public GameObject[] Targets;
    public GameObject Video;
    private void AndroidMsg(string str)
    {
        // int.Parse throws on text that is not a whole number, so the previous index is kept.
        this.wantTargetIdx = int.Parse(str);
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(wantTargetIdx == 0){
            Video.SetActive(true);
            for (int i = 0; i < Targets.Length; ++i)
            {
                Targets[i].SetActive(false);
            }
        }else{
            for (int i = 0; i < Targets.Length; ++i)
            {
                Targets[i].SetActive(true);
            }
            Video.SetActive(false);
        }
    }
    public int wantTargetIdx;
    public int targetId;
}
