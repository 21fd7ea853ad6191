/*
 * Plays a level's intro sequence. Start collects every "star"-tagged object. If a
 * "TutorialSprite"-tagged object exists, the tutorial fades in, and a later touch release fades it
 * out before the sequence runs; otherwise the sequence starts at once. LevelEnterAnimate schedules
 * coroutines with growing delays: GUI tweens, then tiles, stars, goals and spawners. It finally
 * tells FPLevelManager the intro is done, which is what lets a touch start spawning. Touch
 * handlers are added to EasyTouch on enable and removed on disable or destroy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

// Put in level to trigger enter animation
public class FPLevelEnterAnimation : MonoBehaviour {
	public List<Transform> spawners = new List<Transform>();
	public List<Transform> goals = new List<Transform>();
	public List<Transform> tiles = new List<Transform>();
	public GameObject[] stars;

	private float delayTiles = 1f;
	private float delayStars = 0.3f;
	private float delayGoal = 1f;
	private float delayTouchToStart = 0.6f;

	private tk2dSprite tutorialSprite;
	bool isShowingTutorial = false;

	// Use this for initialization
	void Start () {
		stars = GameObject.FindGameObjectsWithTag("star");

		GameObject goTutorial = GameObject.FindGameObjectWithTag("TutorialSprite");

		if (goTutorial != null) {
			tutorialSprite = goTutorial.GetComponent<tk2dSprite>();

			StartCoroutine(ShowTutorial());
		} else {
			LevelEnterAnimate();
		}
	}

	/// <summary>
	/// Alpha is forced to 0 before tweening to 1 so the sprite always fades in from invisible. The
	/// flag is set only after the 0.9 s wait, so a touch release before then is ignored.
	/// </summary>
	IEnumerator ShowTutorial() {
		yield return new WaitForSeconds(0.9f);

		Color tColor = tutorialSprite.color;

		tColor.a = 0f;
		tutorialSprite.color = tColor;

		tColor.a = 1f;

		// animate alpha
		HOTween.To(tutorialSprite, 0.7f, "color", tColor);
		isShowingTutorial = true;
	}

	void HideTutorial() {
		Color tColor = tutorialSprite.color;

		tColor.a = 0f;
		// animate alpha
		HOTween.To(tutorialSprite, 0.7f, "color", tColor);
		isShowingTutorial = false;

		LevelEnterAnimate();
	}

	IEnumerator ShowGUI(float delay) {
		yield return new WaitForSeconds(delay);

		List<IHOTweenComponent> tweens = HOTween.GetTweensById("enterGUI", true);

		Debug.Log("ShowGUI: " + tweens.Count);

		for (int i = 0; i < tweens.Count; i++) {
			IHOTweenComponent tween = tweens[i];
			// Restart before Play makes each tween replay from its start even if it already ran.
			tween.Restart();
			tween.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LevelEnterAnimate() {
		StartCoroutine(ShowGUI(0.8f));

		// Delays accumulate. With tiles present, tiles play at 1.0 s, stars at 1.3 s, and goals
		// and spawners at 2.3 s. Without tiles, stars play at 0.3 s and goals and spawners at 1.3
		// s.
		float delay = 0f;

		if (hasTiles()) {
			delay += delayTiles;
			StartCoroutine(TilesEnterAnimation(delay));
		}

		delay += delayStars;
		StartCoroutine(StarsEnterAnimation(delay));

		delay += delayGoal;
		StartCoroutine(GoalEnterAnimation(delay));

		StartCoroutine(SpawnerEnterAnimation(delay));

		delay += delayTouchToStart;
		// TouchToStart is scheduled at a fixed 2.6 s, whatever the accumulated delay is.
		StartCoroutine(TouchToStart(2.6f));
	}

	bool hasTiles() {
		if (tiles.Count == 0) {
			return false;
		}

		return true;
	}

	IEnumerator TouchToStart(float delay) {
		yield return new WaitForSeconds(delay);
		// Needs a "Scripts"-tagged object that carries an FPLevelManager.
		FPLevelManager levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();

		levelManager.EnterAnimationCompleted();
	}
	
	IEnumerator GoalEnterAnimation(float delay) {
		yield return new WaitForSeconds(delay);

		List<IHOTweenComponent> tweens = HOTween.GetTweensById("GoalEnter", true);
		
		for (int i = 0; i < tweens.Count; i++) {
			IHOTweenComponent tween = tweens[i];
			tween.Restart();
			tween.Play();
		}
	}
	
	IEnumerator SpawnerEnterAnimation(float delay) {
		yield return new WaitForSeconds(delay);

		List<IHOTweenComponent> tweens = HOTween.GetTweensById("SpawnerEnter", true);

		for (int i = 0; i < tweens.Count; i++) {
			IHOTweenComponent tween = tweens[i];
			tween.Restart();
			tween.Play();
		}
	}
	
	IEnumerator TilesEnterAnimation(float delay) {
		yield return new WaitForSeconds(delay);

		for (int i = 0; i < tiles.Count; i++) {
			// Every tile and every star must carry an FPTileAnimationHelper.
			FPTileAnimationHelper tileHelper = tiles[i].GetComponent<FPTileAnimationHelper>();
			tileHelper.Play();
		}
	}
	
	IEnumerator StarsEnterAnimation(float delay) {
		yield return new WaitForSeconds(delay);

		for (int i = 0; i < stars.Length; i++) {
			FPTileAnimationHelper tileHelper = stars[i].GetComponent<FPTileAnimationHelper>();
			tileHelper.Play();
		}
	}

	#region eventManager
	void HandleOn_TouchStart(Gesture gesture) {}
	
	void HandleOn_TouchDown(Gesture gesture) {}
	
	/// <summary>
	/// A release while the tutorial is visible hides it and starts the intro. Clearing the flag in
	/// HideTutorial makes this happen only once.
	/// </summary>
	void HandleOn_TouchUp(Gesture gesture) {
		if (isShowingTutorial) {
			HideTutorial();
		}
	}
	#endregion

	void OnEnable(){
		EasyTouch.On_TouchStart += HandleOn_TouchStart;
		EasyTouch.On_TouchDown += HandleOn_TouchDown;
		EasyTouch.On_TouchUp += HandleOn_TouchUp;
	}
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	/// <summary>
	/// Called from both OnDisable and OnDestroy. Removing a delegate that is not subscribed has no
	/// effect, so the repeat is harmless.
	/// </summary>
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= HandleOn_TouchStart;
		EasyTouch.On_TouchDown -= HandleOn_TouchDown;
		EasyTouch.On_TouchUp -= HandleOn_TouchUp;
	}
}
