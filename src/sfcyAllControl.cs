using UnityEngine;

public class sfcyAllControl : MonoBehaviour {
    public FlashingController sfFlashControl;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Called every frame, keeping the hint on continuously.
        sfFlashControl.TurnOn();
    }
}
