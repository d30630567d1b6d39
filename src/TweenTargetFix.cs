using UnityEngine;

public class TweenTargetFix : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs a UIButton on the same GameObject. Clears its tweenTarget once at Start.
        GetComponent<UIButton>().tweenTarget = null;
	}

    
}
