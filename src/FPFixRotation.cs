/*
 * Zeroes the world rotation every frame after updates, keeping the object upright.
 */
using UnityEngine;

public class FPFixRotation : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
	}
	
	private void LateUpdate()
	{
		Vector3 angle = new Vector3(0, 0, 0);
		transform.eulerAngles = angle;
	}
}
