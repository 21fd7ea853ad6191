/*
 * Fires pooled balls from a spawner at spawnPerSecond until maxSpawn balls exist. Each ball is
 * pushed along the spawn direction, optionally recolored, and counted into the mask progress bar.
 * FPLevelManager is found on the object tagged "Scripts".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class FPSpawnBalls : MonoBehaviour {
	public Transform transformPrefabBall;
	public Transform transformSpawnLocation;
	public Transform transformSpawnDirection;
	
	public int maxSpawn = 600;
	
	public FPMaskProgress maskProgress;
	
	FPLevelManager levelManager;
	
	/// <summary>
	/// The impulse scales with the distance between the two transforms, so moving the direction
	/// point farther away shoots harder.
	/// </summary>
	private float spawnForce = 500f;
	public float spawnPerSecond = 5f;
	
	public bool shouldSpawn = false;
	
	private Vector2 spawnDirection = new Vector2(0,0);
	
	public int currSpawn;
	public bool randomColors = false;
	
	float force;
	
	public bool mainMenuSpawn = false;
	
	AudioClip sfxSpawn;
	
	tk2dSpriteAnimator spawnerExitAnim = null;
	
	// Use this for initialization
	void Start () {
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();
		sfxSpawn = SoundManager.LoadFromGroup("ballSpawn");
		
		
		// Example: an offset of (3, 4) gives magnitude 5, a force of 2500 and a unit direction of
		// (0.6, 0.8).
		Vector3 spawnDirectionVecter3 = transformSpawnDirection.position - transformSpawnLocation.position;
		spawnDirection = new Vector2(spawnDirectionVecter3.x, spawnDirectionVecter3.y);
		force = spawnForce * spawnDirection.magnitude;
		spawnDirection = spawnDirection / spawnDirection.magnitude;
	
		
		StartCoroutine(this.SpawnBalls());
		
		this.spawnerExitAnim = this.transform.Find("SpawnerPivot/SpawnerExit").GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void StartSpawning() {
		// Each call starts one more SpawnBalls coroutine next to the one begun in Start. All
		// running loops share currSpawn and shouldSpawn.
		StartCoroutine(this.SpawnBalls());
	}
	
	
	/// <summary>
	/// While shouldSpawn is false, the loop waits one interval and then re-checks currSpawn &lt;
	/// maxSpawn, because continue in a do-while jumps to the condition. Example: spawnPerSecond 5
	/// waits 0.2 seconds between balls, so 600 balls take about 120 seconds.
	/// </summary>
	IEnumerator SpawnBalls () {
		do {
			if (!shouldSpawn) {
				yield return new WaitForSeconds(1/spawnPerSecond);
				continue;
			}
			
			
			// In the editor and on the main menu the direction is recomputed for every ball, so
			// moving the transforms takes effect live. Elsewhere the values from Start are used.
			if (Application.isEditor == true || mainMenuSpawn == true) {
				Vector3 spawnDirectionVecter3 = transformSpawnDirection.position - transformSpawnLocation.position;
				spawnDirection = new Vector2(spawnDirectionVecter3.x, spawnDirectionVecter3.y);
				force = spawnForce * spawnDirection.magnitude;
				spawnDirection = spawnDirection / spawnDirection.magnitude;
			}
			
			
			if (this.spawnerExitAnim) {
				this.spawnerExitAnim.Play();
			}
			
			Transform spawnedBall = PathologicalGames.PoolManager.Pools["Balls"].Spawn(transformPrefabBall);
						
			
			spawnedBall.position = transformSpawnLocation.position;
				
			// Spawned balls are parented to the spawn location.
			spawnedBall.parent = transformSpawnLocation;
			
			//Apply Force for ball movement
			spawnedBall.GetComponent<Rigidbody2D>().AddForce (spawnDirection*force);
			
			//Ball Color Change on spwan
			
			if (levelManager != null && levelManager.UseSpawnBallColor == true) {
				ChangeColorOnSpawn (spawnedBall);
			}
			
			// If the level palette and randomColors are both active, the random color is applied
			// last and wins.
			if (randomColors) {
				ChangeRandomColorOnSpawn (spawnedBall);
				
			}
			
			currSpawn ++;
			
			// Example: 150 of 600 balls spawned sets the mask to 0.25.
			maskProgress.SetProgress( (float) currSpawn/  maxSpawn);
			
			if (sfxSpawn != null) {
			    SoundManager.PlaySFX(sfxSpawn, 0.35f);
			}
				
			yield return new WaitForSeconds(1/spawnPerSecond);
		} while(currSpawn < maxSpawn);
		
		if (this.spawnerExitAnim) {
			this.spawnerExitAnim.Stop();
		}
	}
	
	
	public void ChangeColorOnSpawn(Transform ball){
		tk2dSprite sprite = ball.GetComponent<tk2dSprite>();
		if (sprite == null)
			return;
		// Random.Range with integers excludes its upper bound, so any palette entry can be picked.
		// The palette must not be empty.
		sprite.color = levelManager.SpawnBallColor[UnityEngine.Random.Range(0,levelManager.SpawnBallColor.Length)];
	}
	
	public void ChangeRandomColorOnSpawn(Transform ball){
		tk2dSprite sprite = ball.GetComponent<tk2dSprite>();
		if (sprite == null)
			return;
		// Random hue, full saturation and brightness between 0.8 and 0.9.
		sprite.color = UnityEngine.Random.ColorHSV(0f, 1f, 1f, 1f, 0.8f, 0.9f);
	}
	
	public bool IsSpawnEnded() {
		// True only when currSpawn is exactly maxSpawn.
		return (currSpawn == maxSpawn);
	}
	
	void OnDrawGizmos() {
	}
}
