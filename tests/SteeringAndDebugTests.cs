/*
 * Checks the finger marker that follows touches and the debug helpers. Presses and pointer
 * positions go through Player, and the debug tests read the active scene to see what loaded.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SteeringAndDebugTests : GameTest {
	[Fact]
	public void FingerObjectFollowsTheTouchAndParksOnRelease() {
		Player.dpi = 326f;
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		GameObject finger = new GameObject("Finger") { tag = "fingers" };
		finger.AddComponent<FPFingerAdjustSize>();
		new GameObject("TouchPhysics").AddComponent<FPTouchPhysics>();
		Player.Step();
		// A dpi of 326 gives the finger a scale of 2.282.
		Assert.Equal(2.282f, finger.transform.localScale.x, 3);

		Player.pointer = new Vector2(420f, 530f);
		Player.pointerDown = true;
		Player.Step();
		// (420, 530) maps to (1, 0.5) and (220, 430) maps to (-1, -0.5), which is 100 pixels per
		// unit with (320, 480) at the origin.
		Assert.Equal(new Vector3(1f, 0.5f, 0f), finger.transform.position);

		Player.pointer = new Vector2(220f, 430f);
		Player.Step();
		Assert.Equal(new Vector3(-1f, -0.5f, 0f), finger.transform.position);

		Player.pointerDown = false;
		Player.Step();
		// On release the finger parks at (5.8, 4.2), off the play area.
		Assert.Equal(new Vector3(5.8f, 4.2f, 0f), finger.transform.position);
	}

	[Fact]
	public void DebugMenuOpensLevelsAndBackReturnsToIt() {
		new GameObject("DebugMenu").AddComponent<FPDebugMenu>();
		// Buttons are placed from the top, so the press is measured down from screenHeight.
		Press(50f, Player.screenHeight - 275f);
		Assert.Equal("Level05", SceneManager.GetActiveScene().name);

		new GameObject("DebugBack").AddComponent<FPDebugBack>();
		Press(30f, Player.screenHeight - 85f);
		Assert.Equal("DebugLevelSelect", SceneManager.GetActiveScene().name);

		// Loading Level51 still leaves DebugLevelSelect active after a frame.
		Application.LoadLevel("Level51");
		Player.Step();
		Assert.Equal("DebugLevelSelect", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DebugProgressCompletesItsLevelOnlyInTheEditor() {
		Boot();
		FPDebugProgress device = new GameObject("Device").AddComponent<FPDebugProgress>();
		Player.Step();
		// Outside the editor the helper deactivates its own object.
		Assert.False(device.gameObject.activeSelf);

		Player.isEditor = true;
		FPDebugProgress editor = new GameObject("Editor").AddComponent<FPDebugProgress>();
		// In the editor, setting _updateLevelComplete completes Level01 with score 30 within a run
		// and clears the flag. The relaunch shows the completion and its 3 stars were saved.
		editor.score = 30;
		editor._updateLevelComplete = true;
		Player.Run(0.1f);

		Assert.False(editor._updateLevelComplete);
		Relaunch();
		Boot();
		Assert.Equal(FPLevelData.FPStageStatus.Unlocked_Completed, FPSceneManager.GetLevelDataByName("Level01").status);
		Assert.Equal(3, FPSceneManager.GetLevelDataByName("Level01").StarsAcquired());
	}
}
