/*
 * Per-level record of star thresholds, high score and play status, read from JSON and persisted
 * through ES2 under keys built from the level name. SetLevelCompleted turns a score into stars,
 * updates the status and high score, unlocks the next level through FPSceneManager, and saves.
 * StarsAcquired recomputes stars from the stored high score.
 */
using UnityEngine;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class FPLevelData
{
	//name, star1, star2, star3, highscore, status
	
	[JsonProperty]
	public string name;
	[JsonProperty]
	public int star1Score;
	[JsonProperty]
	public int star2Score;
	[JsonProperty]
	public int star3Score;
	[JsonProperty]
	public int highScore;
	[JsonProperty]
	public int group;
	[JsonProperty]
	public FPStageStatus status;
	
	public enum FPStageStatus {
		Locked,
		Unlocked_NotPlayed,
		Unlocked_Played,
		Unlocked_Completed
	}
	
	public void Save () 
	{
		if (name == null)
		{
			return;
		}
		
		ES2.Save(this.highScore, name + "highscore");
		ES2.Save((int)this.status, name + "status");
		// Every level save also writes the progress manager's total coins, under one key shared by
		// all levels.
		ES2.Save(SingletonMonoBehaviour<FPProgressManager>.singleton.totalCoins, "totalCoins");
	}
	
	public void Load ()
	{
		// Status is restored only when the highscore key exists, since Save and DeleteSaveData
		// write and remove both keys together.
		if (ES2.Exists (name + "highscore"))
		{
			this.highScore = ES2.Load<int>(name + "highscore");
			this.status = (FPStageStatus)ES2.Load<int>(name + "status");
		}
	}
	
	public void DeleteSaveData()
	{
		if (ES2.Exists (name + "highscore"))
		{
			ES2.Delete (name + "highscore");
			ES2.Delete (name + "status");
		}
	}
	
	public void Reset()
	{
		this.highScore = 0;
		this.status = FPStageStatus.Locked;
		this.Save ();
	}
	
	public void Unlock()
	{
		if (status == FPStageStatus.Locked)
		{
			this.status = FPStageStatus.Unlocked_NotPlayed;
			this.Save ();
		}
	}
	
	public int SetLevelCompleted(int score)
	{
		int starsAcquired = 0;
		
		// Thresholds are tested from star3 down, so with thresholds 100, 200 and 300, a score of
		// 250 gives 2 stars.
		if (score >= star3Score) starsAcquired = 3;
		else if (score >= star2Score) starsAcquired = 2;
		else if (score >= star1Score) starsAcquired = 1;
		
		if (starsAcquired > 0)
		{	
			status = FPStageStatus.Unlocked_Completed;
			
			string nextLevelName = FPSceneManager.GetNextLevelName(this.name);
			FPLevelData nextLevelData = FPSceneManager.GetLevelDataByName(nextLevelName);
			nextLevelData.Unlock();

		}
		else
		{
			// A scoreless attempt never demotes a level that is already completed.
			if (status != FPStageStatus.Unlocked_Completed)
			{
				status = FPStageStatus.Unlocked_Played;
			}
		}
		
		if (score > highScore)
		{
			highScore = score;
		}
		
		Debug.Log ("SetLevelCompleted : " + highScore);
		
		Save ();
		return starsAcquired;
	}
	
	public int StarsAcquired()
	{
		if (status != FPStageStatus.Unlocked_Completed)
		{
			return 0;
		}
		else 
		{
			if (highScore >= star3Score)
				return 3;
			else if (highScore >= star2Score)
				return 2;
			else if (highScore >= star1Score)
				return 1;
			else
				return 0;
		}
	}

    void Start()
    {
        this.Load();
    }
}
