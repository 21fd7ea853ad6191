using UnityEngine;

/// <summary>
/// Sets the body's velocity to zero on every frame, holding it in place.
/// </summary>
public class FPLimitVel : MonoBehaviour {
	private Rigidbody2D body;

	private Vector2 velocityLimit = new Vector2(0f, 0f);
	
	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (body != null) {
			body.velocity = velocityLimit;
		}
	}
}
