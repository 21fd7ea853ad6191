/*
 * Shows one level pack's lock state, star counts and play or buy button, with groupId selecting
 * its FPGroupData. The display is built once progress data is ready and rebuilt on Show;
 * FPPacksDisplayTouchControl calls Show and Hide as packs scroll into and out of view. Buttons
 * come back by turning their Rigidbody2D non-kinematic and leave with an upward force. Unlock
 * flashes an overlay, marks the group's unlock animation complete and then shows the play button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class FPPackDisplay : MonoBehaviour {
	public int groupId;
	private FPGroupData groupData;
	public bool isSecretPack = false;
	
	public List<tk2dSprite> spriteEmpty = new List<tk2dSprite>();
	public List<tk2dSprite> spriteFilled = new List<tk2dSprite>();
	public tk2dTextMesh textStarsEarned;
	public tk2dTextMesh textStarsRequired;
	public tk2dTextMesh textCoinsRequired;
	public Transform btnPlay;
	public Transform btnInvite;
	public Transform btnUpgrade;
	public Transform btnEnterInvite;
	public Transform btnUnlock;
	public Transform groupLockedInvite;
	public Transform groupLockedStars;
	public Transform groupLockedSecret;
	public Transform groupUnlocked;
	public Transform groupUnlockedAnimating;
	
	private Rigidbody2D btnPlayBody;
	private Rigidbody2D btnInviteBody;
	private Rigidbody2D btnUpgradeBody;
	private Rigidbody2D btnEnterInviteBody;
	private Rigidbody2D btnUnlockBody;
	
	public GameObject BuyButton;
	public GameObject PlayButton;
	public GameObject mainButton;
	public GameObject messageTxt;
	/// <summary>
	/// Set after the first display build; the pack controller polls it before choosing its start
	/// position.
	/// </summary>
	public bool isReady = false;
	public int startInviteCount;
	/// <summary>
	/// Length in seconds of each half of the unlock flash.
	/// </summary>
	private float animateDuration = 0.45f;
	public tk2dSprite whiteOverlay;
	
	public void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		if (groupData == null) {
			// Fetched only here, so groupId must be set before Start and must index an existing
			// group.
			groupData = FPSceneManager.GetGroupDatas () [groupId];
		}

		// btnPlay is optional here, but Show and Hide use its body, so any pack that gets shown
		// needs it.
		if (btnPlay != null) {
			btnPlayBody = btnPlay.GetComponent<Rigidbody2D> ();
		}
		btnInviteBody = btnInvite.GetComponent<Rigidbody2D> ();
		btnUpgradeBody = btnUpgrade.GetComponent<Rigidbody2D> ();

		if (btnEnterInvite != null) {
			btnEnterInviteBody = btnEnterInvite.GetComponent<Rigidbody2D> ();
		}

		if (btnUnlock != null) {
			btnUnlockBody = btnUnlock.GetComponent<Rigidbody2D> ();
		}
	}
	
	void OnDestroy() {
	}
	
	void Update () {
		// Waits for progress data so star counts and level statuses are loaded; isReady limits
		// this to one build, and later rebuilds come from Show.
		if (!isReady && FPProgressManager.singleton.isReady) {
			UpdateDisplay ();
			isReady = true;
		}
	}
	
	public void OnInviteDataUpdated() {

	}
	
	private void UpdateDisplay() {
		ActivateGroup ();
		int totalStarsCanEarn = groupData.StarsTotalCanEarn ();
		int totalStarsEarned = groupData.GetTotalStars ();
		// Stars earned in this pack's levels out of the most they can give, e.g. "7/30".
		textStarsEarned.text = string.Empty + totalStarsEarned + "/" + totalStarsCanEarn;
		
		int playerTotalStars = FPProgressManager.GetTotalStarsEarned ();
		int numNeeded = groupData.numberOfStarsRequired;
		// Player's stars across all packs against this pack's requirement; it is only shown, since
		// unlocking is decided in ActivateGroup.
		textStarsRequired.text = string.Empty + playerTotalStars + "/" + numNeeded;
		
		// Every refresh hides all filled star sprites by zeroing their alpha.
		for (int i = 0; i < spriteFilled.Count; i++) {
			tk2dSprite s = spriteFilled [i];
			Color c = s.color;
			c.a = 0f;
			s.color = c;
		}
	}
	
	/// <summary>
	/// Pack 0 is always playable; packs 1 to 4 are playable if the last level (indexEnd) of the
	/// previous pack is completed or this pack's status is Unlocked, otherwise the buy button,
	/// message and coin price show. The message string tells the main FPSpriteButton which select
	/// screen to load or buy. Any other groupId gets only the group toggles below.
	/// </summary>
	private void ActivateGroup() {
		groupLockedStars.gameObject.SetActive (false);
		groupLockedInvite.gameObject.SetActive (false);
		groupUnlocked.gameObject.SetActive (true);
		
		List<FPGroupData> gds = FPSceneManager.GetGroupDatas ();
		if (groupId == 0) {
			PlayButton.SetActive (true);
			BuyButton.SetActive (false);
			mainButton.GetComponent<FPSpriteButton>().messageString = "LoadLevelSelect0";
		} else if (groupId == 1) {
			// pack 1
			var previousGroup = gds[0];
			var previousLevel = FPSceneManager.GetLevelDataByIndex(previousGroup.indexEnd);
			if (previousLevel.status == FPLevelData.FPStageStatus.Unlocked_Completed || groupData.status == FPGroupData.FPGroupStatus.Unlocked) {
				PlayButton.SetActive (true);
				BuyButton.SetActive (false);
				messageTxt.SetActive(false);
				mainButton.GetComponent<FPSpriteButton>().messageString = "LoadLevelSelect1";
			} else {
				PlayButton.SetActive(false);
				BuyButton.SetActive (true);
				messageTxt.SetActive(true);
				mainButton.GetComponent<FPSpriteButton>().messageString = "BuyLevelSelect1";
				textCoinsRequired.text = groupData.numberOfCoinsRequired.ToString();
			}
		} else if (groupId == 2) {
            var previousGroup = gds[1];
            var previousLevel = FPSceneManager.GetLevelDataByIndex(previousGroup.indexEnd);
            if (previousLevel.status == FPLevelData.FPStageStatus.Unlocked_Completed || groupData.status == FPGroupData.FPGroupStatus.Unlocked) {
                PlayButton.SetActive (true);
                BuyButton.SetActive (false);
                messageTxt.SetActive(false);
                mainButton.GetComponent<FPSpriteButton>().messageString = "LoadLevelSelect2";
            } else {
                PlayButton.SetActive (false);
                BuyButton.SetActive (true);
                messageTxt.SetActive(true);
                mainButton.GetComponent<FPSpriteButton>().messageString = "BuyLevelSelect2";
                textCoinsRequired.text = groupData.numberOfCoinsRequired.ToString();
            }
		} else if (groupId == 3) {
            var previousGroup = gds[2];
            var previousLevel = FPSceneManager.GetLevelDataByIndex(previousGroup.indexEnd);
            if (previousLevel.status == FPLevelData.FPStageStatus.Unlocked_Completed || groupData.status == FPGroupData.FPGroupStatus.Unlocked) {
                PlayButton.SetActive (true);
                BuyButton.SetActive (false);
                messageTxt.SetActive(false);
                mainButton.GetComponent<FPSpriteButton>().messageString = "LoadLevelSelect3";
            } else {
                PlayButton.SetActive (false);
                BuyButton.SetActive (true);
                messageTxt.SetActive(true);
                mainButton.GetComponent<FPSpriteButton>().messageString = "BuyLevelSelect3";
                textCoinsRequired.text = groupData.numberOfCoinsRequired.ToString();
            }
		} else if (groupId == 4) {
            var previousGroup = gds[3];
            var previousLevel = FPSceneManager.GetLevelDataByIndex(previousGroup.indexEnd);
            if (previousLevel.status == FPLevelData.FPStageStatus.Unlocked_Completed || groupData.status == FPGroupData.FPGroupStatus.Unlocked) {
                PlayButton.SetActive (true);
                BuyButton.SetActive (false);
                messageTxt.SetActive(false);
                mainButton.GetComponent<FPSpriteButton>().messageString = "LoadLevelSelect4";
            } else {
                PlayButton.SetActive (false);
                BuyButton.SetActive (true);
                messageTxt.SetActive(true);
                mainButton.GetComponent<FPSpriteButton>().messageString = "BuyLevelSelect4";
                textCoinsRequired.text = groupData.numberOfCoinsRequired.ToString();
            }
		}
	}
	
	public void Show() {
		UpdateDisplay ();
		ShowPlay ();
	}
	
	public void Hide() {
		HidePlay ();
	}
	
	private void ShowPlay() {

		// Non-kinematic lets the physics engine move the button again; nothing here sets it back
		// to kinematic.
		btnPlayBody.isKinematic = false;
	}
	
	private void ShowLockedStars() {
	}
	
	private void ShowLockedInvite() {
		btnInviteBody.isKinematic = false;
		btnUpgradeBody.isKinematic = false;
	}
	
	private void ShowLockedSecret() {
		btnEnterInviteBody.isKinematic = false;
	}
	
	private void ShowUnlockedAnimate() {
		btnUnlockBody.isKinematic = false;
	}
	
	private void HidePlay() {

		// One upward force of 1800 in a single call, leaving physics to carry the button away.
		btnPlayBody.AddForce (new Vector2 (0f, 1800f));
	}
	
	private void HideLockedStars() {
	}
	
	private void HideLockedInvite() {
		btnInviteBody.AddForce (new Vector2 (0f, 1800f));
		btnUpgradeBody.AddForce (new Vector2 (0f, 1800f));
	}
	
	private void HideLockedSecret() {
		btnEnterInviteBody.AddForce (new Vector2 (0f, 1800f));
	}
	
	private void HideUnlockedAnimate() {
		btnUnlockBody.AddForce (new Vector2 (0f, 1800f));
	}
	
	public void Unlock() {
		// Only a group waiting for its unlock animation plays it; any other status returns with no
		// change.
		if (groupData.status != FPGroupData.FPGroupStatus.Unlocked_Invite_Animate) {
			return;
		}
		
		StartCoroutine (UnlockAnimation ());
	}
	private IEnumerator UnlockAnimation() {
		var color = whiteOverlay.color;
		color.a = 1f;
		
		// Non-relative linear tween of the overlay's colour to full alpha over animateDuration
		// with no delay, fading the overlay in.
		HOTween.To (whiteOverlay, animateDuration, "color", color, false, EaseType.Linear, 0f);

		HideUnlockedAnimate ();
		// Wakes 0.02 s before the fade-in ends, e.g. at 0.43 s of 0.45, so the fade-out starts
		// just as the first tween finishes.
		yield return new WaitForSeconds (animateDuration - 0.02f);
		
		color.a = 0f;
		HOTween.To (whiteOverlay, animateDuration, "color", color, false, EaseType.Linear, 0f);
		// Called before UpdateDisplay, so the rebuild reads whatever group state this call leaves.
		groupData.SetUnlockAnimateCompleted ();
		UpdateDisplay ();
		ShowPlay ();
		yield return null;
	}
}
