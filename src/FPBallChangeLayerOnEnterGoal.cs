/*
 * Tracks one pooled ball's relation to goals. Start collects the FPSpawnBalls on every object
 * tagged "Spawner" and the FPLevelManager on the "Scripts" object. Once every spawner reports its
 * spawn as ended and the ball is not inside a goal, a coroutine starts that each second updates
 * the ball's FPBallCheckIdle.isNotMovingMuch. Entering a goal moves the ball to the BallInsideGoal
 * layer, marks it inside, registers it with the goal and can recolour it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FPBallChangeLayerOnEnterGoal : MonoBehaviour {

	public bool isTouchingGoal;
	public bool isChangeColorOnEnterGoal = false;
	private FPLevelManager levelManager;
	private float minSleepVelocity = 0.2f;
	/// <summary>
	/// Keeps Update from starting a new coroutine every frame; OnSpawned clears it so a reused ball
	/// gets its own check.
	/// </summary>
	private bool isCheckingInsideGoal;

	private List<FPSpawnBalls> spawnBallScript = new List<FPSpawnBalls>(); 
	public List<Color> colorsToRandomize = new List<Color>();

	// Use this for initialization
	void Start () {
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Spawner");
		for (var i = 0; i < gameObjects.Length; i++) {
			FPSpawnBalls script = gameObjects[i].GetComponent<FPSpawnBalls>();
			spawnBallScript.Add(script);
		}
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();
	}

	void OnSpawned()
	{
		isCheckingInsideGoal = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (IsSpawnEnded ()) {
			var isBallInsideGoal = GetComponent<FPBallCheckIdle>().isInsideGoal;
			if (!isBallInsideGoal && !isCheckingInsideGoal) {
				StartCoroutine (CheckInsideGoalAfterSpawnerEnds ());
				isCheckingInsideGoal = true;
			}
		}
	}

	private bool IsSpawnEnded()
	{
		// Starts true, so with no spawners found the check begins at once.
		var spawnerEnded = true;
		for (var i = 0; i < spawnBallScript.Count; i++) {
			if (!spawnBallScript [i].IsSpawnEnded ())
			{
				spawnerEnded = false;
			}
		}
		return spawnerEnded;
	}

	// when the spawn has ended, check if ball is still active after a while
	IEnumerator CheckInsideGoalAfterSpawnerEnds()
	{
		// Has no exit of its own, so the flag keeps being re-evaluated and can turn false again if
		// the ball speeds up.
		while(true)
		{
			yield return new WaitForSeconds(1f);

			var body = GetComponent<Rigidbody2D>();
			// Squared speed compared straight against 0.2: velocity (0.3, 0.3) gives 0.18, which
			// counts as not moving much.
			var absVel = body.velocity.x * body.velocity.x + body.velocity.y * body.velocity.y;
			if (absVel < minSleepVelocity) {
				GetComponent<FPBallCheckIdle>().isNotMovingMuch = true;
			}
			else{
				GetComponent<FPBallCheckIdle>().isNotMovingMuch = false;
			}
		}
	}

	public void OnEnterGoal(Transform goal) {
		// The layer check makes entry happen once per ball, so the goal's OnBallEnter and the
		// recolouring are not repeated.
		if(this.transform.gameObject.layer != LayerMask.NameToLayer("BallInsideGoal")) {
			this.transform.gameObject.layer = LayerMask.NameToLayer("BallInsideGoal");
			GetComponent<FPBallCheckIdle>().isInsideGoal = true;
			goal.GetComponent<FPGoalLimitBallInside>().OnBallEnter(this.transform);

			if(isChangeColorOnEnterGoal)
			{
				if(levelManager.UseGoalBallColor)
				{
					ChangeColorByLevel();
				}
				else
				{
					ChangeColor();
				}
			}
		}
	}

	public void OnTouchingGoal(Transform goal)
	{
		isTouchingGoal = true;
	}

	public void OnUnTouchingGoal(Transform goal)
	{
		isTouchingGoal = false;
	}

	public void ChangeColor()
	{
		var sprite = GetComponent<tk2dSprite>();
		if (sprite == null) return;
		// The int overload of Random.Range excludes its upper bound, so the index stays within
		// 0..Count-1.
		var randomIndex = Random.Range(0, colorsToRandomize.Count);
		var color = colorsToRandomize[randomIndex];
		sprite.color = color;

	}

	public void ChangeColorByLevel()
	{
		var sprite = GetComponent<tk2dSprite>();
		if (sprite == null) return;
		sprite.color = levelManager.GoalBallColor[Random.Range(0, levelManager.GoalBallColor.Length)];		
	}
	
}
