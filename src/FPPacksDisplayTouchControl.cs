/*
 * Scrolls a row of five pack displays 8 units apart by tweening this transform's local x to index
 * × -8, hiding the outgoing pack and showing the incoming one. Once pack 3 reports ready it jumps
 * to the pack named by the level parameter, and afterwards first-finger EasyTouch swipes move one
 * pack per gesture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class FPPacksDisplayTouchControl : MonoBehaviour {
	private Vector3 deltaPosition;
	public List<FPPackDisplay> displayPacks = new List<FPPackDisplay>();
	public int currentPackIndex;
	private bool isReady;
	private string levelParam;
	private bool didSwipe = false;
	
	// Use this for initialization
	void Start () {
		levelParam = FPSceneManager.GetParamForLevel (Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
		// move to start position
		if (!isReady && displayPacks[3].isReady) {
			isReady = true;
			
			if (levelParam.Equals ("Pack1")) {
				SwipeToIndex (1);
			} else if (levelParam.Equals ("Pack2")) {
				SwipeToIndex (2);
			} else if (levelParam.Equals ("Pack3")) {
				SwipeToIndex (3);
			} else {
				// Any other parameter moves one pack toward index 0, which does nothing when
				// starting at 0.
				StartCoroutine (StartSwipeDelay ());
			}
		}
	}
	
	private IEnumerator StartSwipeDelay() {
		SwipePack (true);
		yield return null;
	}
	
	void OnEnable() {
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	void OnDisable() {
		UnsubscribeEvent();
	}
	
	void OnDestroy() {
		UnsubscribeEvent();
	}
	
	/// <summary>
	/// Called on both disable and destroy; removing a handler that is already gone leaves the event
	/// unchanged.
	/// </summary>
	void UnsubscribeEvent() {
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	void On_SwipeStart(Gesture gesture) {
		if (gesture.fingerIndex > 0) {
			return;
		}
		didSwipe = false;
	}
	
	void On_Swipe(Gesture gesture) {
		if (gesture.fingerIndex > 0) {
			return;
		}
		
		// didSwipe allows one pack change per gesture, made by whichever of On_Swipe or
		// On_SwipeEnd sees a direction first; a left swipe goes to the next pack.
		if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Left) {
			didSwipe = true;
			SwipePack (false);
		} else if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Right) {
			didSwipe = true;
			SwipePack (true);
		}
	}
	
	void On_SwipeEnd(Gesture gesture) {
		if (gesture.fingerIndex > 0) {
			return;
		}
		
		if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Left) {
			didSwipe = true;
			SwipePack (false);
		} else if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Right) {
			didSwipe = true;
			SwipePack (true);
		}
		
		didSwipe = false;
	}
	
	private void SwipePack(bool isLeft) {
		// isLeft moves toward index 0 and otherwise the target is the next index, with both ends
		// returning early. E.g. from 2 with isLeft false the target is 3, and x tweens to -24 over
		// 0.6 s.
		int targetIndex = currentPackIndex + 1;
		if (isLeft) {
			if (currentPackIndex == 0) {
				return;
			}
			targetIndex = currentPackIndex - 1;
		}
		
		if (!isLeft && currentPackIndex == 4) {
			return;
		}
		
		if (targetIndex < 0) {
			targetIndex = 0;
		} else if (targetIndex > 4) {
			targetIndex = 4;
		}
		
		HOTween.To (transform, 0.6f, "localPosition", new Vector3 (targetIndex * -8, transform.localPosition.y, transform.localPosition.z));
		
		if (currentPackIndex >= 0 && currentPackIndex <= 4) {
			displayPacks[currentPackIndex].Hide();
		}
		
		if (targetIndex >= 0 && targetIndex <= 4) {
			displayPacks[targetIndex].Show();
		}
		currentPackIndex = targetIndex;
	}
	
	private void SwipeToIndex(int targetIndex) {
		int distance = targetIndex - currentPackIndex;
		if (distance < 0) {
			distance *= -1;
		}
		// Duration grows with the packs crossed, e.g. from 0 to 3 takes 1.8 s to reach x -24.
		HOTween.To (transform, 0.6f * distance, "localPosition", new Vector3 (targetIndex * -8, transform.localPosition.y, transform.localPosition.z));
		if (currentPackIndex >= 0 && currentPackIndex < 5) {
			displayPacks[currentPackIndex].Hide();
		}
		
		if (targetIndex >= 0 && targetIndex < 5) {
			displayPacks[targetIndex].Show();
		}
		currentPackIndex = targetIndex;
	}
	
	public void ReloadCurrentDisplayPack() {
		UnityEngine.Debug.Log ("rcdp 1");
		// Hide then Show on the same pack rebuilds its display and releases its play button again.
		displayPacks[currentPackIndex].Hide();
		UnityEngine.Debug.Log ("rcdp 2");
		displayPacks[currentPackIndex].Show();
	}
}
