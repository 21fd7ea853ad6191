/*
 * Sets the velocity of each rigidbody entering this trigger to velocityVector after a short delay.
 */
using UnityEngine;
using System.Collections;

public class FPForceField : MonoBehaviour {

	public Vector3 velocityVector = new Vector2(0, 0);
	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D other) {
		Rigidbody2D body = other.GetComponent<Rigidbody2D>();
		
		if (body != null)
		{
			StartCoroutine(ApplyForceDelay(body));
		}
    }
	
	private IEnumerator ApplyForceDelay(Rigidbody2D body)
	{
		// After 0.01 seconds the velocity is replaced, not added to.
		yield return new WaitForSeconds(0.01f);
		
		body.velocity = velocityVector;
	}
}
