/*
 * Drives a menu-screen spawner. After timeLeft seconds it enables spawning on this object's
 * FPSpawnBalls and then repeatedly resets its count and progress mask. Meanwhile oSprite swings
 * from side to side.
 */
using UnityEngine;
using System.Collections;

public class FPMainMenuSpawner : MonoBehaviour {

	private FPSpawnBalls _fpSpawnBalls;
	public GameObject oSprite;
	public float timeLeft = 2.0f;
	private float xPos;

	// Use this for initialization
	void Start () {
		_fpSpawnBalls = transform.GetComponent<FPSpawnBalls>();
		StartCoroutine(SpawnBalls(timeLeft));
    }

    void FixedUpdate(){
    	// PingPong gives 0 to 0.8, so x sweeps from -0.4 to 0.4.
    	xPos = Mathf.PingPong(Time.time, 0.8f)+-0.4f;
    	oSprite.transform.position = new Vector3(xPos,oSprite.transform.position.y,oSprite.transform.position.z);
    }

	IEnumerator SpawnBalls(float _timeLeft){
		yield return new WaitForSeconds(_timeLeft);
		_fpSpawnBalls.shouldSpawn = true;

		InvokeRepeating("Respawn", 0.01f, _fpSpawnBalls.maxSpawn / _fpSpawnBalls.spawnPerSecond);
	}

	void Respawn() {
		_fpSpawnBalls.currSpawn = 0;
		_fpSpawnBalls.maskProgress.SetProgress(0f);
	}
}
