/*
 * Trigger on a ball that decides, when a goal's trigger is left, whether the ball went in. Any
 * trigger entry marks the ball as touching a goal. On leaving a "Goal" object, the ball counts as
 * entered if its position still lies inside the goal's circle collider, and the level manager is
 * told; otherwise touching is cleared.
 */
using UnityEngine;

public class FPBallGoalOneSideCollider : MonoBehaviour {

	public FPBallChangeLayerOnEnterGoal ball;
	private Collider2D ballCollider;
	private FPLevelManager levelManager;

	// Use this for initialization
	void Start () {
		ballCollider = GetComponent<Collider2D>();
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// There is no tag check here, so any trigger sets touching.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		ball.OnTouchingGoal(other.transform);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.CompareTag("Goal"))
		{
			var vector = new Vector2(transform.position.x, transform.position.y);

			var circleCollider = other.GetComponent<CircleCollider2D>();
			// Tests only this object's centre point against the goal circle.
			if (circleCollider.OverlapPoint(vector))
			{
				ball.OnEnterGoal(other.transform);
				levelManager.BallDidEnterGoal(transform);
			}
			else{
				ball.OnUnTouchingGoal(other.transform);
			}

		}
	}
}
