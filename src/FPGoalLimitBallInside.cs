/*
 * Counts balls entering a goal, plays container animations, sets the shared star flags on the
 * progress manager and bursts the goal when full. Start resets the shared counters and loads the
 * level's star thresholds and star HUDs. With useDefaultBallsCount it forces 35 max and 25 needed.
 * On a burst it hides the last ball, disables the colliders, pays the coin bonus and may push the
 * balls outward.
 */
using UnityEngine;
using System.Collections.Generic;

using TORVONO;

public class FPGoalLimitBallInside : MonoBehaviour {
	
	public int ballsInGoalCount = 0;
	private List<Transform> myBalls = new List<Transform>();
	public int maxBalls = 60;
	
	public tk2dTextMesh textLeft;
	
	public bool explodeOnMax = true;
	
	public bool useDefaultCoinBonus = true;
	private int defaultCoinBonus = 100;
	public int coinBonus = 30;
	
	public bool useDefaultBallsCount = true;
	public int minBallComplete = 20;
	
	public List<FPStarCounter> starFillScript;
	/// <summary>
	/// Colliders of every ball that entered, used by Explode; unlike myBalls, it also holds the
	/// ball that triggered the burst.
	/// </summary>
	private List<Collider2D> objects = new List<Collider2D>();
	public Transform burstParticles;
	public Transform burstNumbersParticles;
	
	private FPLevelManager levelManager;
	private FPLevelData levelData;
	
	public int goalID;
	
	public Transform targetMinAnimation;
	private bool playedTargetMin;

	private tk2dSpriteAnimator anim;
	
	private int star3score;
	private int star2score;
	private int star1score;

	// Use this for initialization
	private void Start () 
	{
	
		FPProgressManager.singleton.ballsInGoal = 0;
		
		FPProgressManager.singleton.star1achieved = false;
		FPProgressManager.singleton.star2achieved = false;
		FPProgressManager.singleton.star3achieved = false;
		
		
		textLeft.text = string.Empty + (minBallComplete - ballsInGoalCount);
		
		anim = GetComponent<tk2dSpriteAnimator>();
		
		
		// The tutorial has all star scores at 0, no level data and no level manager, so a burst
		// there gives no bonus.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LevelTutorial")
		{
			star3score = 0;
			star2score = 0;
			star1score = 0;
		} else
		{
			levelData = FPSceneManager.GetLevelDataByName(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			star3score = levelData.star3Score;
			star2score = levelData.star2Score;
			star1score = levelData.star1Score;
			
			GameObject[] starHuds = GameObject.FindGameObjectsWithTag("StarHud");
		
		for (int i = 0; i < starHuds.Length; i++)
		{
			starFillScript.Add(starHuds[i].GetComponent<FPStarCounter>());
		}

			
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();
		
		// coinBonus becomes 100 only outside the tutorial, since this sits inside the else branch.
		if (useDefaultCoinBonus)
			coinBonus = defaultCoinBonus;
		}
		
		if (useDefaultBallsCount)
		{
			maxBalls = 35;
			minBallComplete = 25;
			
			textLeft.text = string.Empty + (minBallComplete - ballsInGoalCount);
		}
	}
	
	private void Update () {

	
	}
	
	private AudioClip sfxBurst;

	private void PlaySFXGoalBurst()
	{
		if (sfxBurst == null)
		{
			sfxBurst = SoundManager.LoadFromGroup("goalBurst");
		}
		
		SoundManager.PlaySFX(sfxBurst);
	}
	
	public void OnBallEnter(Transform ball) {
		ballsInGoalCount++;
		FPProgressManager.singleton.ballsInGoal ++;
		objects.Add(ball.GetComponent<Collider2D>());
		
		// The clip follows the count band: Burst at or past star3 only when explodeOnMax is off,
		// otherwise Container2Star or Container1Star. With thresholds 10/20/30, 15 balls play
		// Container1Star.
		if (ballsInGoalCount >= star3score && !explodeOnMax)
		{
			if (!anim.IsPlaying("Burst"))
			{
				anim.Play("Burst");
			}
		} else if (ballsInGoalCount >= star2score && ballsInGoalCount < star3score)
		{
			if (!anim.IsPlaying("Container2Star"))
			{
				anim.Play("Container2Star");
			}
		} else if (ballsInGoalCount >= star1score && ballsInGoalCount < star2score)
		{
			if (!anim.IsPlaying("Container1Star"))
			{
				anim.Play("Container1Star");
			}
		}

		
		// Star checks use the shared ballsInGoal, which each goal instance increments, so stars
		// follow the level total. Each flag lets its star fill only once.
		if (FPProgressManager.singleton.ballsInGoal >= star1score && FPProgressManager.singleton.ballsInGoal < star2score && !FPProgressManager.singleton.star1achieved)
		{
			FPProgressManager.singleton.star1achieved = true;
			FillStar(0);
		}
		
		if (FPProgressManager.singleton.ballsInGoal >= star2score && FPProgressManager.singleton.ballsInGoal < star3score && !FPProgressManager.singleton.star2achieved)
		{
			FPProgressManager.singleton.star2achieved = true;
			FillStar(1);
		}
		
		if (FPProgressManager.singleton.ballsInGoal >= star3score && !FPProgressManager.singleton.star3achieved)
		{
			FPProgressManager.singleton.star3achieved = true;
			FillStar(2);
		}
		
		
		// With maxBalls 35 the burst happens when 34 balls are stored, that is on the 35th entry;
		// the triggering ball is hidden instead of stored.
		if (myBalls.Count >= (maxBalls - 1)) {
			ball.gameObject.SetActive(false);
			
			anim.Play("Burst");
			// BurstFinish runs when the clip ends, hiding the mesh and spawning whichever particle
			// prefabs are set.
			anim.AnimationCompleted = BurstFinish;
			transform.GetComponent<CircleCollider2D>().enabled = false;
			transform.GetComponent<EdgeCollider2D>().enabled = false;
			
			if (levelManager != null)
				levelManager.bonusCoins(coinBonus);

			PlaySFXGoalBurst();
			
			if (explodeOnMax) Explode();
			
			
		} else {
			myBalls.Add(ball);
		}
		
		// The target effect spawns once, the first time the count reaches minBallComplete.
		if (ballsInGoalCount >= minBallComplete && playedTargetMin == false)
		{
			playedTargetMin = true;
			
			Instantiate(targetMinAnimation, transform.position, Quaternion.identity);
		}
		
		int textLeftINT = (minBallComplete - ballsInGoalCount);
		// At or past the target the label goes blank instead of showing zero or a negative number.
		if (textLeftINT < 1)
		{
			textLeft.text = string.Empty;
		} else
		{
			textLeft.text = string.Empty + textLeftINT;
		}
	}
	
	void FillStar(int starID)
	{
		foreach(FPStarCounter script in starFillScript)
		{
			script.fillCollectible(starID);
		}
	}
	
	void BurstFinish(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		transform.GetComponent<MeshRenderer>().enabled = false;
		
		if (burstParticles != null)
		{
			Instantiate(burstParticles, transform.position, Quaternion.identity);
		}
		
		if (burstNumbersParticles != null)
		{
			Instantiate(burstNumbersParticles, transform.position, Quaternion.identity);
		}
	}
	
	public float GetPercentFill()
	{
		// Fill is measured against minBallComplete, so it passes 1 once the target is exceeded; 30
		// of 25 gives 1.2.
		return (((float)ballsInGoalCount / minBallComplete));
	}

	public void Explode()
	{
		foreach(Collider2D col in objects)
		{
			Rigidbody2D rigid =  col.GetComponent<Rigidbody2D>();
			if(rigid != null) {
			    // The force points from the goal centre to each ball, grows with distance and is
			    // scaled by 1000; that ball's collider is then disabled.
			    float xt =  rigid.transform.position.x - transform.position.x;
			    float yt =  rigid.transform.position.y - transform.position.y;
			    
			    rigid.AddForce(new Vector2(xt, yt) * 1000);
			    col.GetComponent<Collider2D>().enabled = false;
			}
		}
		
		// Requires the main camera to carry FPCameraShake.
		Camera.main.GetComponent<FPCameraShake>().shakeDuration = 1;
	}
}
