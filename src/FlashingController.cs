using UnityEngine;

public class FlashingController : MonoBehaviour {
    public Renderer render;
    public float interval = 0.5f;
    private bool flashing = false;
    private float left;

    // Starts the blinking shown; called again while blinking, it keeps the rhythm.
    public void TurnOn()
    {
        if (!flashing)
        {
            flashing = true;
            render.enabled = true;
            left = interval;
        }
    }

    public void TurnOff()
    {
        flashing = false;
        render.enabled = false;
    }

    // Update is called once per frame
    void Update () {
        if (flashing)
        {
            left -= Time.deltaTime;
            if (left <= 0)
            {
                render.enabled = !render.enabled;
                left += interval;
            }
        }
    }
}
