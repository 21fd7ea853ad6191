using UnityEngine;

public class FPTileRotate : MonoBehaviour {

	public Transform rotatePoint;
	public float rotateSpeed = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// rotateSpeed is in degrees per second around world z through rotatePoint.
		transform.RotateAround (rotatePoint.position, new Vector3(0,0,1), rotateSpeed * Time.deltaTime);		

	}
}
