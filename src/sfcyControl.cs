/*
 * While the renderer is enabled, each click activates the next object in yuwus. Disabling the
 * renderer hides them all and restarts the count.
 */
using UnityEngine;

public class sfcyControl : MonoBehaviour {
    public Renderer render;
    private int cnt;
    public GameObject[] yuwus;
    // Use this for initialization
    void Start () {
        cnt = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (render.enabled && Input.GetMouseButtonDown(0))
        {
            // Example: with three objects, clicks four onward wrap around to objects that are
            // already active.
            yuwus[cnt++ % yuwus.Length].SetActive(true);
        }
        if (!render.enabled)
        {
            cnt = 0;
            foreach(GameObject g in yuwus)
            {
                g.SetActive(false);
            }
        }
    }
}
