/*
 * Moves a tile back and forth between two waypoints, whose positions are copied at Start, by
 * easing its transform toward the current target each physics step and switching targets once it
 * is close.
 */
using UnityEngine;

public class FPMovingTile : MonoBehaviour {
	public Transform wayPoint1;
	public Transform wayPoint2;
	public Transform movingTile;
	private Rigidbody2D movingTileBody;
	private Vector3 point1 = new Vector3 (0f, 0f, 0f);
	private Vector3 point2 = new Vector3 (0f, 0f, 0f);
	private Vector3 targetPoint = new Vector3 (0f, 0f, 0f);
	public float speed = 5f;
	
	// Use this for initialization
	void Start () {
		point1 = wayPoint1.position;
		point2 = wayPoint2.position;
		targetPoint = point1;
		movingTileBody = movingTile.GetComponent<Rigidbody2D> ();
	}

	private void SwapTargetPoint() {
		if (targetPoint == point1) {
			targetPoint = point2;
		} else {
			targetPoint = point1;
		}
	}
	
	void FixedUpdate () {
		float distance = Vector3.Distance (movingTile.position, targetPoint);
		// Fraction of the remaining gap covered this step, e.g. speed 5 and a 0.02 s step over a
		// 2-unit gap gives 0.05, a 0.1-unit move; Lerp clamps it at 1.
		float times = (speed * Time.deltaTime) / distance;
		movingTile.position = Vector3.Lerp (movingTile.position, targetPoint, times);

		if (distance < 0.05f) {
			SwapTargetPoint();
		}
	}
}
