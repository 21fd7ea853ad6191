/*
 * Shows one level's entry on a level-select screen. Start loads the level's data by levelIndex,
 * and the first Update draws it once while isReady is false. A locked level shows only the lock
 * sprite; any other status shows the title and a three-star row.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPLevelDisplay : MonoBehaviour {
	private FPLevelData levelData;

	public int levelIndex;

	public bool shouldUnlock;
	public bool isReady;
	public Transform textLevelTitle;
	public Transform spriteLock;
	public FPScreenSelectLevel screenScript;

	public List<Transform> starsEmpty = new List<Transform>();
	public List<Transform> starsFilled = new List<Transform>();
	// Use this for initialization
	void Start () {
		shouldUnlock = false;
		levelData = FPSceneManager.GetLevelDataByIndex(levelIndex);
		if (shouldUnlock && levelData.status == FPLevelData.FPStageStatus.Locked) {
			levelData.Unlock();
			isReady = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!isReady) {
			UpdateDisplay();
			isReady = true;
		}
	}

	void UpdateDisplay() {
		if (levelData.status == FPLevelData.FPStageStatus.Locked) {
			UpdateDisplayLocked();
		} else {
			UpdateDisplayUnlocked();
		}
	}

	void UpdateDisplayLocked() {
		spriteLock.gameObject.SetActive(true);
	}

	void UpdateDisplayUnlocked() {
		textLevelTitle.gameObject.SetActive(true);

		DisplayStarsEarned();
	}

	/// <summary>
	/// Each of the three slots turns on its filled star when starsEarned is greater than the slot's
	/// index, and its empty star otherwise. For example, 2 stars fills slots 0 and 1 and leaves
	/// slot 2 empty. Both lists need at least three entries, and nothing here turns an object off.
	/// </summary>
	void DisplayStarsEarned() {
		int starsEarned = levelData.StarsAcquired();

		if (starsEarned >= 1) {
			starsFilled[0].gameObject.SetActive(true);
		} else {
			starsEmpty[0].gameObject.SetActive(true);
		}

		if (starsEarned >= 2) {
			starsFilled[1].gameObject.SetActive(true);
		} else {
			starsEmpty[1].gameObject.SetActive(true);
		}

		if (starsEarned >= 3) {
			starsFilled[2].gameObject.SetActive(true);
		} else {
			starsEmpty[2].gameObject.SetActive(true);
		}
	}
}
