/*
 * Record for a group of levels, given as an inclusive index range into the scene manager's
 * levelOrders. Only its status is persisted, through ES2 under "groupStatus" plus groupId. Load
 * restores that status and then lets UnlockFirstLevel open the group's first level. starsEarned
 * isn't a JSON property, so it isn't read from JSON.
 */
using UnityEngine;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class FPGroupData
{
	[JsonProperty]
	public int groupId;
	[JsonProperty]
	public string name;
	[JsonProperty]
	public int indexStart;
	[JsonProperty]
	public int indexEnd;
	[JsonProperty]
	public int numberOfInviteRequired;
	[JsonProperty]
	public int numberOfStarsRequired;
	[JsonProperty]
	public int numberOfCoinsRequired;
	public int starsEarned;
	[JsonProperty]
	public FPGroupStatus status;
	
	
	public enum FPGroupStatus {
		Locked_Stars_Invite,
		Locked_Stars,
		Locked_Invite,
		Unlocked_Invite_Animate,
		Unlocked
	};


	public void UpdateStatus()
	{
		int totalStars = FPProgressManager.GetTotalStarsEarned();
		bool metStarsRequirement = (totalStars >= this.numberOfStarsRequired);
		bool isPremiumMember = SingletonMonoBehaviour<FPProgressManager>.singleton.isPremiumUser;
		
		switch (status)
		{
		case FPGroupStatus.Locked_Stars_Invite:
			break;
		
		case FPGroupStatus.Locked_Stars:
			break;
		
		case FPGroupStatus.Unlocked:
			break;
		}
		
		this.Save();
	}
	
	public void SetUnlockAnimateCompleted()
	{
		status = FPGroupStatus.Unlocked;
		Save();
	}
	
	void UnlockFirstLevel()
	{
		// Only the two star-locked statuses leave the first level untouched; every other status,
		// Locked_Invite included, unlocks it.
		if (status == FPGroupStatus.Locked_Stars_Invite || status == FPGroupStatus.Locked_Stars)
		{
			return;
		}
		
		int levelIndex = this.indexStart;
		FPLevelData targetLevelData = FPSceneManager.GetLevelDataByIndex(levelIndex);
		if (targetLevelData != null) targetLevelData.Unlock();
	}
	
	
	public int GetTotalStars()
	{
		return starsEarned;
	}
	
	public int StarsTotalCanEarn()
	{
		// Three stars per level over the inclusive range; e.g. indices 0 to 9 give 30.
		return (indexEnd - indexStart + 1) * 3;
	}
	
	public void Save()
	{
		// A group whose name is null is never written.
		if (name != null)
		{
			ES2.Save((int)status, "groupStatus" + this.groupId);
		}
	}
	
	public void Load()
	{
		if (ES2.Exists("groupStatus" + this.groupId))
		{
			this.status = (FPGroupStatus)ES2.Load<int>("groupStatus" + this.groupId);
			UnlockFirstLevel();
		}
	}
	
	public void DeleteSaveData()
	{
		if (ES2.Exists("groupStatus" + this.groupId))
		{
			ES2.Delete("groupStatus" + this.groupId);
		}
	}
}
