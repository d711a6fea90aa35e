/*
 * A click while the clip is idle plays "Take 001" backward at four times speed, and it then plays
 * forward once at normal speed. If the renderer is disabled, the clip is rewound to its start and
 * the direction flag is cleared.
 */
using UnityEngine;

public class dqcxControl : MonoBehaviour {
    public Animation controlAni;
    public Renderer render;
    bool reverse = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (!controlAni.isPlaying && Input.GetMouseButtonDown(0) && !reverse)
        {
            // Starting at the clip's length with a negative speed makes playback run from the end
            // back toward zero.
            controlAni["Take 001"].time = controlAni["Take 001"].clip.length;
            controlAni["Take 001"].speed = -4;
            controlAni.Play("Take 001");
            reverse = true;
        }

        if (!controlAni.isPlaying && reverse)
        {
            controlAni["Take 001"].time = 0;
            controlAni["Take 001"].speed = 1;
            controlAni.Play("Take 001");
            reverse = false;
        }
        if (!render.enabled)
        {
            controlAni["Take 001"].time = 0;
            controlAni["Take 001"].speed = 1;
            reverse = false;
        }
    }
}
