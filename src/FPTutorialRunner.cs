/*
 * Runs a timed tutorial scene. Start launches two coroutines that each wait 4 seconds: one turns
 * on ball spawning, and the other walks the finger through four tweened positions, stops spawning,
 * and then calls TutorialEnded. TutorialEnded records completion, plays the overlay, text and
 * button tweens, and enables both button colliders. The started flag keeps the sequence from
 * starting twice, and RestartTutorial and ExitTutorial load other scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class FPTutorialRunner : MonoBehaviour {	
	
	public Transform finger;
	public FPSpawnBalls fpSpawnBallScript;
	private Vector2 sizeScreenRes;
	public FPFingerAdjustSize fingerAdjustSizeScript;
	
	public bool started;
	
	public BoxCollider btn1;
	public BoxCollider btn2;
	
	private void Start () {
		Debug.Log("Scene: LevelTutorial");
		sizeScreenRes = new Vector2(tk2dCamera.Instance.ScreenExtents.width, tk2dCamera.Instance.ScreenExtents.height);
		StartTutorial();	
	}
	
	private void Update () {
	}
	
	public void StartTutorial() {
		// A second call after the first returns here, so the coroutines and tweens never run
		// twice.
		if (started) { return; }
		started = true;
		// Both coroutines use the same 4-second delay, so spawning begins at the moment the finger
		// is first placed.
		StartCoroutine(TutorialFingerController(4.0f));
		StartCoroutine(TutorialStartSpawn(4.0f));
	}

	private IEnumerator TutorialFingerController(float delay){
		
		yield return new WaitForSeconds(delay);
		
		if(finger == null) yield break;
		
		// cos(-0.785) is about 0.707, so a unitSize of 2 gives a targetx of about 0.64 and a
		// startx of about 2.14.
		float targetx = fingerAdjustSizeScript.unitSize * Mathf.Cos(-0.785f) * 0.45f;
		
		float startx = targetx + 1.5f;
				
		// The finger traces a rectangle: right at y 0, down to -1.7, across to -targetx, then back
		// up to y 0.
		Vector3 targetPos = new Vector3(targetx, 0, 0);
		Vector3 targetPos2 = new Vector3(targetx, -1.7f, 0);
		Vector3 targetPos3 = new Vector3(-targetx, -1.7f, 0);
		Vector3 targetPos4 = new Vector3(-targetx, 0f, 0);
		
		finger.position = new Vector3(startx, 0, 0);
		
		// Each wait is counted from the previous tween's start, and each tween lasts 1 second, so
		// the finger pauses between moves.
		yield return new WaitForSeconds(1.5f);
		
		HOTween.To(finger, 1f, "position", targetPos);
		
		yield return new WaitForSeconds(2.5f);

		HOTween.To(finger, 1f, "position", targetPos2);
		
		yield return new WaitForSeconds(2.8f);
		
		HOTween.To(finger, 1f, "position", targetPos3);

		yield return new WaitForSeconds(2.58f);
		
		HOTween.To(finger, 1f, "position", targetPos4);
		
		yield return new WaitForSeconds(2.5f);
		
		// Spawning stops about 11.9 seconds after the finger first appears.
		fpSpawnBallScript.shouldSpawn = false;
		
		yield return new WaitForSeconds(2f);
		
		TutorialEnded();
		
		yield return null;
	}
		
	private IEnumerator TutorialStartSpawn(float delay){
		yield return new WaitForSeconds(delay);
		
		if(fpSpawnBallScript == null) yield break;
		fpSpawnBallScript.shouldSpawn = true;
		
		yield return null;
	}
	
	private void TutorialEnded() {
		FPProgressManager.SetTutorialDone();
		
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterTutorialOverlay", 0));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterTutorialTextComplete", 1));
		
		// The colliders are only enabled here, as the completion screen appears.
		btn1.enabled = true;
		btn2.enabled = true;
		
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterTutorialBtnBg", 1.0f));
		StartCoroutine(FPCommonUtil.RunTweensWithName("EnterTutorialButton", 1.3f));
	}
	
	public void RestartTutorial(){
		FPSceneManager.TransitionToLevel("LevelTutorialStart");
	}
	
	public void ExitTutorial() {
		FPSceneManager.TransitionToLevel("Main");
	}
}
