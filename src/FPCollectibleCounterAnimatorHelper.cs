using UnityEngine;

public class FPCollectibleCounterAnimatorHelper : MonoBehaviour {

	public Transform thisTransform;
	public bool moveY;
	public float arrowOffsetY;//to get position.y of this object
	public bool moveX;
	public float arrowOffsetX;

	public Vector3 targetPosition = new Vector3 (-5f, 6.0f, 2.0f);


	// Use this for initialization
	void Start () {

		if (thisTransform == null) {
			thisTransform = transform;
		}

		// World y is captured before the move to targetPosition.
		arrowOffsetY = thisTransform.transform.position.y;
		thisTransform.transform.localPosition = targetPosition;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position =thisTransform.transform.position;

		// Pinned axes are reset every frame; the other axes keep their current value.
		if (moveY) {
			position.y = arrowOffsetY;
		}

		if(moveX) {
			position.x = arrowOffsetX;
		}
		
		thisTransform.transform.position = position;	
	}
}
