/*
 * Editor-only helper. When _updateLevelComplete is ticked, it records levelName as completed with
 * score through FPProgressManager, then clears the flag. Outside the editor it deactivates itself
 * at Start.
 */
using UnityEngine;
using FullInspector;

public class FPDebugProgress : BaseBehavior {

	// Use this for initialization
	public int score = 0;
	public int inviteCount = 0;
	public bool _updateLevelComplete = false;

	public string levelName = "Level01";

	void Start () {
	    if(!Application.isEditor)
		  this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(_updateLevelComplete)
		{
			UpdateLevel();
			// Cleared so each tick records exactly once.
			_updateLevelComplete = false;
		}
	}
	
	void UpdateLevel() {
		FPProgressManager.SetLevelCompletedWithScore(levelName, score);
	}
	
}
