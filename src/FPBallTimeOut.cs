/*
 * Counts time since the ball was last spawned. Past the timeout, the ball is destroyed through
 * FPBallHitHazard's hazard path unless it is touching a goal. OnSpawned resets the counter for
 * pooled reuse.
 */
using UnityEngine;

public class FPBallTimeOut : MonoBehaviour {

	private float timeout = 999.0f;
	private float currentTime = 0;
	private FPBallCheckIdle ballCheckIdle;
	private FPBallHitHazard ballHitHazard;

	// Use this for initialization
	void Start () {
		ballCheckIdle = GetComponent<FPBallCheckIdle>();
		ballHitHazard = GetComponent<FPBallHitHazard>();
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		// Once past 999 s, the check repeats every frame until the ball is despawned.
		if (currentTime > timeout) {
			CheckIfShouldDespawn();
		}
	}

	void CheckIfShouldDespawn() {
		if (!ballCheckIdle.isTouchingGoal) {
			ballHitHazard.SelfHitHazard(new Vector2 (transform.position.x, transform.position.y));
		}
	}

	void OnSpawned()
	{
		currentTime = 0;
	}

	void OnDespawned(){
	}

}
