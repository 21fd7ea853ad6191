using UnityEngine;

/// <summary>
/// Freezes the body when it stops touching the top wall.
/// </summary>
public class FPHitCeilingKinematic : MonoBehaviour {

	private Rigidbody2D body;
	
	// Use this for initialization
	private void Start () {
		body = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	
	private void OnCollisionExit2D(Collision2D coll) {
		if (coll.transform.CompareTag("WallAnimateTop"))
		{
			// Kinematic stops gravity and forces; the velocity is zeroed as well so it stops
			// moving.
			body.isKinematic = true;
			body.velocity = new Vector2(0, 0);
		}
	}
}
