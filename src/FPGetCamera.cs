using UnityEngine;

public class FPGetCamera : MonoBehaviour {

	public tk2dCameraAnchor anchorSet;

	// Use this for initialization
	void Start () {
		// Binds to whichever camera is tagged main when this starts.
		if (anchorSet != null)
		{
			anchorSet.AnchorCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
