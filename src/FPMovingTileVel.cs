/*
 * Drives a tile's Rigidbody2D vertically between two waypoints, starting upward at speed and
 * reversing its velocity each time the tile comes within 0.05 units of the current target.
 */
using UnityEngine;

public class FPMovingTileVel : MonoBehaviour {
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
		movingTileBody.velocity = new Vector2 (0f, speed);
	}
	
	private void SwapTargetPoint() {
		if (targetPoint == point1) {
			targetPoint = point2;
		} else {
			targetPoint = point1;
		}
		speed = -speed;
	}
	
	void FixedUpdate () {
		// Measured in 3D while the velocity is only along y, so the tile reaches the threshold
		// only if the waypoints share its x and z.
		float distance = Vector3.Distance (movingTile.position, targetPoint);
		
		if (distance < 0.05f) {
			SwapTargetPoint();
			movingTileBody.velocity = new Vector2 (0f, speed);
		}
	}
}
