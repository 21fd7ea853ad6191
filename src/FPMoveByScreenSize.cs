/*
 * Each frame, pins this object's x and/or y to a fraction of the camera's scaled resolution,
 * leaving any ignored axis and z untouched.
 */
using UnityEngine;

public class FPMoveByScreenSize : MonoBehaviour {
	public bool ignoreX = true;
	public bool ignoreY = true;
	public Vector3 posRelativeToScreen = new Vector3 (0f, 0f, 0f);
	private Vector2 scaledRes;

	// Use this for initialization
	void Start () {
        // Read once, so later resolution changes are not picked up.
        scaledRes = tk2dCamera.Instance.ScaledResolution;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		if (!ignoreX) {
			pos.x = scaledRes.x * posRelativeToScreen.x;
		}
		if (!ignoreY) {
			pos.y = scaledRes.y * posRelativeToScreen.y;
		}
		transform.position = pos;
	}
}
