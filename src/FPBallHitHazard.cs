/*
 * Handles a ball's collisions: bounce sounds, hazards, speed-up platforms, goal-contact flags and
 * leaving the screen. Hitting a hazard spawns a pooled explosion and despawns the ball into the
 * "Balls" pool. Leaving a ScreenBounds trigger schedules a delayed check that despawns the ball
 * only if it is still past an edge. The goal-touching flag lives on FPBallCheckIdle and is set and
 * cleared from both collision and trigger callbacks.
 */
using UnityEngine;
using System.Collections;

public class FPBallHitHazard : MonoBehaviour {

	public Transform explosionParticle;
	private FPBallCheckIdle ballCheckIdle;
	private AudioClip sfxHazard;
	private AudioClip clipBounce;
	/// <summary>
	/// Applied to velocity on leaving a multiply platform: 4 units/s becomes 10.
	/// </summary>
	private float bounceMultiplyFactor = 2.5f;

	// Use this for initialization
	void Start () {
		ballCheckIdle = GetComponent<FPBallCheckIdle>();
		clipBounce = SoundManager.LoadFromGroup("ballBounce");
		sfxHazard = SoundManager.LoadFromGroup("ballBreak");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D collision) {

		// Needs a relative speed above 2 and a shared material. Surfaces are told apart only by
		// friction bands 0.21–0.23 and 0.0005–0.002; any other friction plays no sound.
		if(collision.relativeVelocity.magnitude > 2 && collision.collider.sharedMaterial != null) {
			if(collision.collider.sharedMaterial.friction >= 0.21 && collision.collider.sharedMaterial.friction <= 0.23) {
				// top edge
				PlaySFXBounce();
			} else if(collision.collider.sharedMaterial.friction >= 0.0005 && collision.collider.sharedMaterial.friction <= 0.002) {
				// surface
				PlaySFXBounce();
			} 
		}

		if (collision.transform.CompareTag("platformHazard")) {
			// The first contact point positions the explosion.
			var contact = collision.contacts[0];
			SelfHitHazard(contact.point);
		} else if(collision.transform.CompareTag("GoalDetector")) {
			// goal
			ballCheckIdle.isTouchingGoal = true;
		}

	}

	private void PlaySFXBounce() {
		SoundManager.PlaySFX(clipBounce);
	}

	void OnCollisionExit2D(Collision2D collision) {
		// Done on exit, so the boost scales the velocity the ball leaves the platform with.
		if (collision.transform.CompareTag("platformMultiply")) {
			SelfBounceMultiply();
		} else if (collision.transform.CompareTag("GoalDetector")) {
			// goal
			ballCheckIdle.isTouchingGoal = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.transform.CompareTag("GoalDetector")) {
			// goal
			ballCheckIdle.isTouchingGoal = true;
		} 
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Unity cannot start a coroutine on an inactive object, hence the activeSelf check.
		if ( other.transform.CompareTag("ScreenBounds") && this.transform.gameObject.activeSelf) {
			// self destroy
			StartCoroutine(SelfOutOfBounds());
		} else if(other.transform.CompareTag("GoalDetector")) {
			// goal
			ballCheckIdle.isTouchingGoal = false;
		}
	}

	IEnumerator SelfOutOfBounds()
	{
		// wait for bullet ride to animate out
		yield return new WaitForSeconds(0.6f);

		var sizeScreenRes = new Vector2(tk2dCamera.Instance.ScreenExtents.width, tk2dCamera.Instance.ScreenExtents.height);
		// Edges are half the screen extents around the world origin: for 1024×768, x beyond ±512
		// or y beyond ±384.
		var posBtmBound = new Vector3(0, sizeScreenRes.y / - 2);
		var posTopBound = new Vector3(0, sizeScreenRes.y / 2);
		var posLeftBound = new Vector3(sizeScreenRes.x / - 2, 0);
		var posRightBound = new Vector3(sizeScreenRes.x / 2, 0);
		if (
			this.transform.position.x < posLeftBound.x
			|| this.transform.position.x > posRightBound.x
			|| this.transform.position.y > posTopBound.y
			|| this.transform.position.y < posBtmBound.y
			)
			{
				// Rechecked because the ball may have been despawned during the wait.
				if(this.transform.gameObject.activeSelf) {
					PathologicalGames.PoolManager.Pools["Balls"].Despawn(this.transform);
				}
			}
	}

	public void SelfHitHazard(Vector2 contact) {
		Transform explosion = PathologicalGames.PoolManager.Pools["ExplodeParticles"].Spawn(explosionParticle);
		explosion.position = new Vector3(contact.x, contact.y, -1);
		// Position and aim are taken from the ball before it is despawned.
		explosion.LookAt(this.transform);
		
		PathologicalGames.PoolManager.Pools["Balls"].Despawn(this.transform);
		
		SoundManager.PlaySFX(sfxHazard);

	}

	void SelfBounceMultiply() {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
        body.velocity *=  bounceMultiplyFactor;
	}

	void SelfExitBounds() {

	}

}
