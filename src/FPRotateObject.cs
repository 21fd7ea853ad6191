/*
 * Spins the object every frame at rpmXYZ revolutions per minute around each axis.
 */
using UnityEngine;


public class FPRotateObject : MonoBehaviour {

	public Vector3 rpmXYZ = new Vector3(0f,0f,0f); // rpm at x,y and z axis respectively

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each rpm is scaled by 360/60, or 6 degrees per second. Example: 30 rpm is 180 degrees
		// per second, about 3.6 degrees in a 0.02-second frame.
		transform.Rotate (rpmXYZ.x*(360f/60f)*Time.deltaTime,rpmXYZ.y*(360f/60f)*Time.deltaTime,rpmXYZ.z*(360f/60f)*Time.deltaTime);
	}
}
