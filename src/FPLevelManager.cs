/*
 * Runs one level's play from start to result. Start finds scene objects by tag, zeroes the score
 * and gathers the FPSpawnBalls of every "Spawner"-tagged object. Each frame, the first touch after
 * the intro completes turns spawning on. Once every spawner reports ended, a polling coroutine
 * decides when play stops, and GameOver picks win or lose from how full the goals are. Goal and
 * star callbacks add score and coins. RefillSpawner resets the spawners and the flags isGameEnded,
 * isCheckingGameEnded and isBallSpawned for another round.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Holoville.HOTween;
using TORVONO;

public class FPLevelManager : MonoBehaviour {
	public int _currentScore = 0;
	public tk2dTextMesh textScore;

	FPGameOver gameOverWinScript;
	FPGameOverLose gameOverLoseScript;

	public bool isTutorial = false;

	public int starScore;

	int _collectedCoins = 0;

	public bool isEnterAnimationCompleted = false;
	int ballEnterGoalScore = 1;

	int _coinValue;

	public bool _useSpawnBallColor = false;
	public Color[] _spawnBallColor;

	public bool _useGoalBallColor = false;
	public Color[] _goalBallColor;

	public bool isGameLose = true;

	public List<FPSpawnBalls> fpSpawnBallScript = new List<FPSpawnBalls>();

	public Color[] SpawnBallColor {
		get { return this._spawnBallColor; }
		set { _spawnBallColor = value; }
	}
	
	public bool UseSpawnBallColor {
		get { return this._useSpawnBallColor; }
		set { _useSpawnBallColor = value; }
	}

	public Color[] GoalBallColor {
		get { return this._goalBallColor; }
		set { _goalBallColor = value; }
	}
	
	public bool UseGoalBallColor {
		get { return this._useGoalBallColor; }
		set { _useGoalBallColor = value; }
	}

	public bool isBallSpawned = false;

	private bool isFingerOnScreen = false;

	public FPMenu menu;

	List<FPGroupData> groupDatas;

	public List<Transform> ballsInGoal = new List<Transform>();

	[HideInInspector]
	public bool isGamePaused = false;

	float gameOverDelay = 0.2f;
	float gameOverTouchDelay = 2f;

	bool isCheckingGameEnded = false;
	float screenTouchlessDuration = 0f;

	public bool isGameEnded = false;

	GameObject[] balls;

	public bool passPopUp = false;

	public int CollectedCoins {
		get {
			return this._collectedCoins;
		}
		set {
			_collectedCoins = value;
		}
	}

	public int TotalCoins {
		get {
			return FPProgressManager.singleton.totalCoins;
		}
	}

	public int CurrentScore {
		get {
			return this._currentScore;
		}
		set {
			_currentScore = value;
			
			if (textScore != null) {
				// Appending an empty string turns the int into its text, e.g. 7 becomes "7".
				textScore.text = _currentScore + string.Empty;
			}
		}
	}

	AudioClip sfxStar;
	AudioClip sfxGoal;
	AudioClip sfxWin;

	// Use this for initialization
	void Start () {
		if (menu == null) {
			menu = GameObject.FindWithTag("Menu").GetComponent<FPMenu>();
		}

		FPProgressManager.singleton.HideAdBanner();

		GameObject.FindWithTag("AdBanner").GetComponent<PriretroAddBanner>().HideBanner();

		Application.targetFrameRate = 50;

		gameOverWinScript = GameObject.FindWithTag("Scripts").GetComponent<FPGameOver>();
		gameOverLoseScript = GameObject.FindWithTag("Scripts").GetComponent<FPGameOverLose>();

		if (textScore == null) {
			textScore = GameObject.FindWithTag("TextScoreInGame").GetComponent<tk2dTextMesh>();
		}
		CurrentScore = 0;

		GameObject[] gSpawnBalls = GameObject.FindGameObjectsWithTag("Spawner");

		for (int i = 0; i < gSpawnBalls.Length; i++) {
			FPSpawnBalls spawnBall = gSpawnBalls[i].GetComponent<FPSpawnBalls>();
			fpSpawnBallScript.Add(spawnBall);
		}

		FlurryAnalytics.Instance.LogEvent("Level " + SceneManager.GetActiveScene().name + " Start", true);
	}

	// Update is called once per frame
	void Update () {
		CheckTouchToStart();

		// isCheckingGameEnded keeps a single checker coroutine running. It is cleared again only
		// by RefillSpawner.
		if (IsSpawnEnded() && !isGameEnded && !isCheckingGameEnded) {
			isCheckingGameEnded = true;

			StartCoroutine(CheckIfGameEnded());
		}

		CheckIfTouching();
	}

	/// <summary>
	/// screenTouchlessDuration counts seconds with no touch and no held mouse button, and drops
	/// back to 0 while either is present.
	/// </summary>
	void CheckIfTouching() {
		if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
			isFingerOnScreen = true;
			screenTouchlessDuration = 0f;
		} else {
			isFingerOnScreen = false;
			screenTouchlessDuration += Time.deltaTime;
		}
	}

	void CheckTouchToStart() {
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
			// Spawning starts only once per round, and only after EnterAnimationCompleted has been
			// called.
			if (!isBallSpawned && isEnterAnimationCompleted) {
				isBallSpawned = true;

				for (int i = 0; i < fpSpawnBallScript.Count; i++) {
					fpSpawnBallScript[i].shouldSpawn = true;
				}
			}
		}
	}

	/// <summary>
	/// With no spawners this returns true, so the end check starts immediately.
	/// </summary>
	bool IsSpawnEnded() {
		bool isEnded = true;

		for (int i = 0; i < fpSpawnBallScript.Count; i++) {
			if (!fpSpawnBallScript[i].IsSpawnEnded()) {
				isEnded = false;
			}
		}

		return isEnded;
	}


	//GAME ENDS THE MOMENT ALL GOALS ARE FILLED. CHECKS FOR # OF BALLS IN SCENE IF THERE ARE LESS THAN 1 && THE TIMER HAS RUN UP ALREADY.
	IEnumerator CheckIfGameEnded() {
		// Polls every 0.2 s. Play ends when no balls are active, or when spawners are done, the
		// screen has been untouched for over 15 s and fewer than 5 balls are active. It also ends
		// when every "Goal" object's MeshRenderer is disabled: with 3 goals and 2 hidden,
		// goalsActive is 1 and polling continues.
		while (!isGameEnded) {

			int activeBalls = ActiveBallsCount();
			if (activeBalls == 0){
				isGameEnded = true;
				yield return new WaitForSeconds(0.3f);
				break;
			}else if(activeBalls < 1 && screenTouchlessDuration > 5.0f){
				isGameEnded = true;
				break;
			}else if(IsSpawnEnded() && screenTouchlessDuration > 15.0f && activeBalls < 5){
	 			isGameEnded = true;
	 			break;
			}else if(IsSpawnEnded()){
				GameObject[] goalsOB = GameObject.FindGameObjectsWithTag("Goal");
				int goalsActive = goalsOB.Length;
				foreach (GameObject goal in goalsOB){
					if(!goal.GetComponent<MeshRenderer>().enabled)
						goalsActive--;
				}
				if(goalsActive == 0){
					isGameEnded = true;
	 				break;
	 			}
			}
			yield return new WaitForSeconds(0.2f);
		}

		// Runs after the loop exits, including when isGameEnded was set elsewhere.
		StartCoroutine(GameOver());
	}

	int ActiveBallsCount() {
		int activeBallsCount = 0;

		// The ball list is found at the first end check and cached; RefillSpawner clears it so
		// the balls of a refill are counted.
		if (balls == null) {
			balls = GameObject.FindGameObjectsWithTag ("Ball");
		}

		for (int i = 0; i < balls.Length; i++) {
			GameObject ball = balls[i];
			// Counts only balls that are active and on layer 25.
			if (ball.activeSelf && ball.layer == 25) {
				activeBallsCount++;
			}
		}

		return activeBallsCount;
	}

	IEnumerator GameOver() {
		Debug.Log("IsGameOver");

		// if not all goals are 100% fill, show game over
		yield return new WaitForSeconds(gameOverDelay);
		
		// If a finger is still down when play ends, the result waits another 2 s.
		if (isFingerOnScreen) {
			// wait more
			yield return new WaitForSeconds(gameOverTouchDelay);
		}

		GameObject[] goals = GameObject.FindGameObjectsWithTag("Goal");
		bool isAllGoalsFilled = true;

		// Every "Goal" object must have FPGoalLimitBallInside. Any goal below 1.0 fill means a
		// loss, and with no goals found the win path runs.
		for (int i = 0; i < goals.Length; i++) {
			FPGoalLimitBallInside goal = goals[i].GetComponent<FPGoalLimitBallInside>();
			if (goal.GetPercentFill() < 1f) {
				isAllGoalsFilled = false;
			}
		}

		if (!isAllGoalsFilled) {
			// game over
			isGameLose = true;
			ShowGameOverLose();
		} else {
			isGameLose = false;
			ShowGameOverWin();
		}
	}

	public void RefillSpawner() {
		for (int i = 0; i < fpSpawnBallScript.Count; i++) {
			fpSpawnBallScript[i].maskProgress.SetProgress(0f);
			// Integer division happens before rounding: 3 spawners gives 20/3 = 6 each. With no
			// spawners the loop body never runs.
			fpSpawnBallScript[i].maxSpawn = Mathf.RoundToInt(20 / fpSpawnBallScript.Count);
			fpSpawnBallScript[i].currSpawn = 0;
			fpSpawnBallScript[i].shouldSpawn = false;
			fpSpawnBallScript[i].StartSpawning();
			isCheckingGameEnded = false;
			isGameEnded = false;
			isBallSpawned = false;
		}
		// Clearing the cached list makes the next end check find the refill's balls.
		balls = null;
		
		StartCoroutine(FPCommonUtil.RunTweensWithName("ExitPopUp",0));
	}

	public void ShowGameOverLose() {
		FlurryAnalytics.Instance.EndTimedEvent("Level " + SceneManager.GetActiveScene().name + " Lose");

		int[] listLevelNoSoftBtn = {2,3,4};

		int currGroup = FPSceneManager.GetLevelDataByName(SceneManager.GetActiveScene().name).group;

		// Levels in groups 2, 3 and 4 get the refill pop-up on a loss; any other group gets the
		// plain lose screen.
		bool useNoSoftButtons = (Array.IndexOf(listLevelNoSoftBtn,currGroup)==-1) ? false : true;

		if(useNoSoftButtons){
			//EXTRA LEVEL CONTROL
			Debug.Log("passPopUp: " + passPopUp);
			gameOverLoseScript.ShowRefillPopUp(menu,passPopUp);
		}else{
			gameOverLoseScript.ShowGameOverLose(menu);
		}
	}
	
	public void ShowGameOverWin() {
		PlaySFXWin();

		// Completion and score are saved first. Coins are then saved and zeroed so the same coins
		// are not saved twice.
		FPProgressManager.SetLevelCompletedWithScore(SceneManager.GetActiveScene().name, CurrentScore);
		
		if (!isTutorial) {
			gameOverWinScript.ShowRefillPopUp(menu, passPopUp);
		} else {
			gameOverWinScript.ShowTutorialPopUp(menu);
		}
		FPProgressManager.singleton.SaveCoins(CollectedCoins);
		CollectedCoins = 0;

		Debug.Log(SceneManager.GetActiveScene().name + " Win");
		
		FlurryAnalytics.Instance.EndTimedEvent("Level " + SceneManager.GetActiveScene().name + " Win");
	}
	
	public void BallDidEnterGoal(Transform ball) {
		// Each ball scores once; ballsInGoal is not cleared here.
		if (ballsInGoal.Contains(ball)) {
			return;
		} 

		ballsInGoal.Add(ball);
		CurrentScore += ballEnterGoalScore;

		PlaySFXBallEnterGoal();
	}

	public void bonusCoins(int bonus)
	{
		CollectedCoins += bonus;
	}
	
	public void BallDidHitStar() {
		// The coin value per star comes from FPProgressManager.
		CollectedCoins += FPProgressManager.singleton.coinValue;

		PlaySFXBallHitStar();
	}
	
	void PlaySFXBallHitStar() {
		// Clips are loaded on first use and reused afterwards.
		if (sfxStar == null) {
			sfxStar = SoundManager.LoadFromGroup("starGet");
		}
		
		SoundManager.PlaySFX(sfxStar);
	}

	void PlaySFXWin() {
		if (sfxWin == null) {
			sfxWin = SoundManager.LoadFromGroup("levelWin");
		}
		
		SoundManager.PlaySFX(sfxWin);
	}

	float pitch = 1f;
	
	/// <summary>
	/// Clamps pitch at 4; nothing here changes pitch or applies it.
	/// </summary>
	void PlaySFXBallEnterGoal() {
		if (sfxGoal == null) {
			sfxGoal = SoundManager.LoadFromGroup("ballEnterGoal");
		}
		
		if (pitch > 4f) {
			pitch = 4f;
		}
		
		SoundManager.PlaySFX(sfxGoal);
	}
	
	public void EnterAnimationCompleted() {
		isEnterAnimationCompleted = true;
	}	
}
