/*
 * Singleton that owns the level order, per-level data and group data, and runs scene changes.
 * Start names each level and tags it with its group's position from the groups' inclusive index
 * ranges, loads saved level and then group state, optionally wipes saves in the editor, and keeps
 * Level01 unlocked. Static helpers resolve levels by name or index through levelOrders and
 * levelDataDict, which must agree. Transitions fade a white overlay in, load the scene
 * asynchronously with activation held, wait out the fade, then fade out and activate.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Holoville.HOTween;
using System.Linq;
using Priretro.Ads;

[JsonObject(MemberSerialization.OptIn)]
public class FPSceneManager : SingletonMonoBehaviour<FPSceneManager> {

	public enum FPLevelGroup {
		Group1,
		Group2,
		Group3,
		Group4,
		Group5,
		Group6
	};
	

	/// <summary>
	/// Full-screen overlay whose alpha is tweened to 1 before a scene load and back to 0 after it.
	/// </summary>
	public tk2dTiledSprite whiteOverlay;

	public bool deleteSaveData = false;
	public List<string> levelOrders;
	public Dictionary<string, FPLevelData> levelDataDict;
	public List<FPGroupData> groupDatas;
	public bool isReady = false;
	public int totalCoins;

	/// <summary>
	/// TransitionToLevel and TransitionToLevelWithParam clear it first, so it holds at most the
	/// param for the latest target.
	/// </summary>
	public Dictionary<string, string> levelParams = new Dictionary<string, string>();
	/// <summary>
	/// Seconds for each overlay fade, and the minimum time the fade-in gets before the scene
	/// activates.
	/// </summary>
	private float duration = 0.5f;

	// Use this for initialization
	void Start () {
		LoadExistingData();
		
		// Runs only in the editor with deleteSaveData set; the ES2 keys are deleted after the data
		// has already been loaded into memory.
		if (Application.isEditor && deleteSaveData)
		{
			DeleteExistingData();
		}

		unlockFirstLevel();
	}

	//level 01 will always be unlock even if the player haven't play it before
	void unlockFirstLevel ()
	{
		// The dictionary indexer throws KeyNotFoundException if there is no Level01 entry.
		FPLevelData levelData = GetLevelDataByName ("Level01");

		if (levelData.status == FPLevelData.FPStageStatus.Locked) {
			levelData.status = FPLevelData.FPStageStatus.Unlocked_NotPlayed;
			levelData.Save();
		}
	}

	void LoadExistingData ()
	{
		//use to get the status of the group and unlock the first level if need be
		for (int i=0; i < groupDatas.Count; i++) {
			int start = groupDatas[i].indexStart;
			int end = groupDatas[i].indexEnd;
			for (int j = start; j <= end; j++) {
				string levelName = levelOrders[j];
				FPLevelData levelData = levelDataDict[levelName];
				if (levelData != null) {
					// Stores the group's position i in groupDatas, not its groupId.
					levelData.group = i;
					// The name becomes the prefix of the ES2 keys that Load and Save use, so this
					// loop has to run before the levels load.
					levelData.name = levelName;
				}
			}
		}

		for (int i=0; i < levelOrders.Count; i++)
		{
			string levelName = levelOrders[i];
			FPLevelData levelData = levelDataDict[levelName];
			if (levelData != null) {
				levelData.Load();
			}
		}
		
		// Groups load after levels, so a group's UnlockFirstLevel sees each level's saved status
		// rather than its JSON value.
		for (int i=0; i < groupDatas.Count; i++)
		{
			groupDatas[i].Load();
		}
		
		isReady = true;
	}
	
	void DeleteExistingData ()
	{
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count; i++)
		{
			FPLevelData levelData = SingletonMonoBehaviour<FPSceneManager>.singleton.levelDataDict[levelOrders[i]];
			if (levelData != null)
			{
				levelData.DeleteSaveData();
			}
		}
		
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas.Count; i++)
		{
			SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas[i].DeleteSaveData();
		}
	}
	
	public static void ResetData()
	{
		// Relocks every level with a zero high score and saves it; group statuses are left as they
		// are.
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count; i++)
		{
			FPLevelData levelData = SingletonMonoBehaviour<FPSceneManager>.singleton.levelDataDict[SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[i]];
			if (levelData != null)
			{
				levelData.Reset();
			}
		}
	}
	
	public static List<string> GetLevelOrders()
	{
		return SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders;
	}
	
	public static Dictionary<string, FPLevelData> GetLevelDataDict()
	{
		return SingletonMonoBehaviour<FPSceneManager>.singleton.levelDataDict;
	}
	
	public static List<FPGroupData> GetGroupDatas()
	{
		return SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas;
	}
	
	public static FPLevelData GetLevelDataByName(string name)
	{
		// An unknown name throws KeyNotFoundException rather than returning null.
		FPLevelData levelData = SingletonMonoBehaviour<FPSceneManager>.singleton.levelDataDict[name];
		return levelData;
	}
	
	public static FPLevelData GetLevelDataByIndex(int index)
	{
		string levelName = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[index];
		FPLevelData levelData = SingletonMonoBehaviour<FPSceneManager>.singleton.levelDataDict[levelName];
		return levelData;
	}
	
	public static void LoadNextLevel()
	{
		// The active scene's name is matched against levelOrders; an unlisted scene or the last
		// level triggers no load.
		string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		int currentIndex = -1;
		
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count; i++)
		{
			string itemLevelName = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[i];
			if (itemLevelName.Equals(name))
			{
				currentIndex = i;
				break;
			}
		}
		
		if (currentIndex != -1)
		{
			int nextIndex = currentIndex + 1;
			if (nextIndex < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count)
			{
				string nextLevelName = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[nextIndex];
				TransitionToLevel(nextLevelName);
			}
		}
	}
	
	public static FPGroupData GetGroupDataForId(int groupId)
	{
		FPGroupData targetGroup = null;
		
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas.Count; i++)
		{
			if (SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas[i].groupId == groupId)
			{
				targetGroup = SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas[i];
				break;
			}
		}
		
		return targetGroup;
	}
	
	public static string GetNextLevelName(string currentLevelName)
	{
		int currentIndex = -1;
		
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count; i++)
		{
			string itemLevelName = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[i];
			if (itemLevelName.Equals(currentLevelName))
			{
				currentIndex = i;
				break;
			}
		}
		
		// Returns null for a name not in levelOrders.
		if (currentIndex == -1)
		{
			return null;
		}
		
		int nextIndex = currentIndex + 1;
		// Past the last level, the last name is returned again, so completing the final level
		// calls Unlock on that same level, which changes nothing once it isn't Locked.
		if (nextIndex >= SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count)
		{
			nextIndex = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count - 1;
		}
		
		return SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[nextIndex];
	}
	
	public static int GetLevelIndex(string levelName)
	{
		int levelIndex = -1;
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders.Count; i++)
		{
			string itemLevelName = SingletonMonoBehaviour<FPSceneManager>.singleton.levelOrders[i];
			if (itemLevelName.Equals(levelName))
			{
				levelIndex = i;
				break;
			}
		}

		return levelIndex;
	}
	
	public static void TransitionToLevel(string levelName)
	{
		SingletonMonoBehaviour<FPSceneManager>.singleton.levelParams.Clear();
		SingletonMonoBehaviour<FPSceneManager>.singleton.LevelTransition(levelName);
	}
	
	public static void TransitionToLevelWithParam(string levelName, string param)
	{
		SingletonMonoBehaviour<FPSceneManager>.singleton.levelParams.Clear();
		// Stored under the target level's name, so that scene can read it back with
		// GetParamForLevel.
		SingletonMonoBehaviour<FPSceneManager>.singleton.levelParams[levelName] = param;
		SingletonMonoBehaviour<FPSceneManager>.singleton.LevelTransition(levelName);
	}
	
	public void LevelTransition(string levelName)
	{
		StartCoroutine(StartLevelTransition(levelName));
	}
	
	private IEnumerator StartLevelTransition(string levelName)
	{
		Color color = whiteOverlay.color;
		
		color.a = 1.0f;
		// The fade runs on unscaled time, so it still plays when Time.timeScale is zero.
		HOTween.To (whiteOverlay, duration, new TweenParms().Prop("color", color).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		
		//keep loading level in background
		float startLoadTime = Time.realtimeSinceStartup;
		Debug.Log ("StartLevelTransition1");

		AsyncOperation status = UnityEngine.Application.LoadLevelAsync(levelName);
		status.allowSceneActivation = false;
		
		// With activation held, Unity stops progress at 0.9 and isDone stays false, so the loop
		// exits on progress instead.
		while (!status.isDone)
		{
			if (status.progress >= 0.9f)
			{
				break;
			}
			else
			{
				yield return null;
			}
		}
		
		float endLoadTime = Time.realtimeSinceStartup;
		
		float delta = endLoadTime - startLoadTime;
		
		//if the loading time is shorter than 0.5s, wait for duration - delta
		float deltaDuration = duration - delta;
		
		// Pads the wait to at least duration; e.g. a 0.2 s load waits 0.3 s more, and a 0.7 s load
		// waits none.
		if (deltaDuration > 0.0f)
		{
			yield return new WaitForSeconds(deltaDuration); // wait for few seconds to allow the animation to complete.
		}

		//wait for duration
		color.a = 0.0f;
		// The fade-out starts just before activation, so it plays while the new scene appears.
		HOTween.To (whiteOverlay, duration, new TweenParms().Prop("color", color).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		
		//show new level
		status.allowSceneActivation = true;
	}
	
	public static string GetParamForLevel(string name)
	{
		string param = string.Empty;
		Dictionary<string, string> dict = SingletonMonoBehaviour<FPSceneManager>.singleton.levelParams;
		// Returns an empty string when no param was set for that level.
		if (dict.ContainsKey(name))
		{
			param = dict[name];
		}
		
		return param;
	}
	
	public static void UpdateAllGroupStatus()
	{
		// Each group's UpdateStatus also saves that group's status.
		for (int i=0; i < SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas.Count; i++)
		{
			SingletonMonoBehaviour<FPSceneManager>.singleton.groupDatas[i].UpdateStatus();
		}
	}
}
