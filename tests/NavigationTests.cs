/*
 * Drives the menus through taps, swipes and button messages and follows the scene changes they
 * cause. It covers the sprite button's tap feedback and the white-overlay transition with its
 * per-level parameter and level order. It also covers the main screen, the screen each menu button
 * opens, pack select with its play, buy and swipe paths, and level select with locked tiles and
 * the banner. Transitions counts the logged transition starts, so repeated taps can be shown to
 * start only one.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Priretro.Ads;
using Xunit;

public class NavigationTests : GameTest {
	static string Active() {
		return SceneManager.GetActiveScene().name;
	}

	static int Transitions() {
		return Player.log.Count(line => line.message == "StartLevelTransition1");
	}

	[Fact]
	public void SpriteButtonGrowsOnATapAndSendsOnlyWhenReleasedInside() {
		Boot();
		MenuScenes.Scripts<FPCardsDisplayShowTutorial>();
		tk2dSprite sprite = MenuScenes.Button("Help", new Vector2(1, -2), "ShowTutorial").GetComponent<tk2dSprite>();
		Player.Step();

		// Pressing inside at x 1.45 and releasing outside at 1.6 still grows the sprite to 1.2 and
		// back. It plays no click and changes no scene.
		Point(new Vector2(1.45f, -2), true);
		Point(new Vector2(1.6f, -2), false);
		Player.Run(0.06f);
		Assert.Equal(1.2f, sprite.scale.x, 3);
		Player.Run(1f);
		Assert.Equal(1f, sprite.scale.x, 3);
		Assert.False(Logged("PlaySFX click"));
		Assert.Equal("MainLoading", Active());

		// Pressing and releasing on the button's centre plays the click and opens
		// LevelTutorialStart.
		Point(new Vector2(1, -2), true);
		Point(new Vector2(1, -2), false);
		Assert.True(Logged("PlaySFX click"));
		Player.Run(0.06f);
		Assert.Equal(1.2f, sprite.scale.x, 3);
		Player.Run(1f);
		Assert.Equal(1f, sprite.scale.x, 3);
		Assert.Equal("LevelTutorialStart", Active());
		AssertNoErrors();
	}

	[Fact]
	public void TransitionFadesTheOverlayKeepsOneParamAndFollowsTheLevelOrder() {
		Boot();
		tk2dTiledSprite overlay = FPSceneManager.singleton.whiteOverlay;

		// At 0.3 s the overlay is partly opaque and MainLoading is still active. At 0.6 s Level49
		// is loaded, and by 1.2 s the overlay is clear again.
		FPSceneManager.TransitionToLevelWithParam("Level49", "Pack2");
		Player.Run(0.3f);
		Assert.InRange(overlay.color.a, 0.3f, 0.9f);
		Assert.Equal("MainLoading", Active());
		Player.Run(0.3f);
		Assert.Equal("Level49", Active());
		// Only the target level keeps the parameter; every other level reads an empty string.
		Assert.Equal("Pack2", FPSceneManager.GetParamForLevel("Level49"));
		Assert.Equal(string.Empty, FPSceneManager.GetParamForLevel("Level50"));
		Player.Run(0.6f);
		Assert.Equal(0f, overlay.color.a, 3);

		FPSceneManager.LoadNextLevel();
		Player.Run(1f);
		Assert.Equal("Level50", Active());
		// Moving to Level50 drops Level49's parameter.
		Assert.Equal(string.Empty, FPSceneManager.GetParamForLevel("Level49"));

		// Level50 is the last of the 50-level order, so LoadNextLevel does nothing: the scene
		// stays and only two transitions are logged.
		FPSceneManager.LoadNextLevel();
		Player.Run(1f);
		Assert.Equal("Level50", Active());
		Assert.Equal(2, Transitions());
		AssertNoErrors();
	}

	[Fact]
	public void MainScreenReloadsOnceThenPlayOpensPackSelectOnce() {
		Boot();
		MenuScenes.On("Main", () => MenuScenes.Button("Play", new Vector2(0, -2), "PlayButtonPressed"));
		MenuScenes.EnterMain();
		Assert.Equal("Main", Active());
		// Entering Main reloads it once, so its entry message appears twice.
		Assert.Equal(2, Player.log.Count(line => line.message.Contains("Entered Main Screen")));

		// Two taps on Play and a settings message still start only one transition, to pack select.
		Tap(new Vector2(0, -2));
		Tap(new Vector2(0, -2));
		Player.Run(0.2f);
		GameObject.FindWithTag("Scripts").SendMessage("SettingButtonPressed");
		Player.Run(1f);
		Assert.Equal("Main_Packs_Select", Active());
		Assert.Equal(1, Transitions());
		AssertNoErrors();
	}

	/// <summary>
	/// Reward and achievement both open MainInvitepage, and each back button returns one screen up.
	/// </summary>
	[Theory]
	[InlineData(typeof(FPScreenMain), "RewardButtonPressed", "MainInvitepage")]
	[InlineData(typeof(FPScreenMain), "AchievementButtonPressed", "MainInvitepage")]
	[InlineData(typeof(FPScreenMain), "SettingButtonPressed", "MainPageSetting")]
	[InlineData(typeof(FPScreenMain), "HelpButtonPressed", "MainPageHelp")]
	[InlineData(typeof(FPPageSetting), "BackBtnPressed", "Main")]
	[InlineData(typeof(FPGroupSelect), "BackBtnPressed", "Main")]
	[InlineData(typeof(FPScreenSelectLevel), "BackBtnPressed", "Main_Packs_Select")]
	public void MenuButtonOpensItsScreen(Type screen, string message, string scene) {
		Boot();
		// Main is entered through its own path, which reloads it; other screens only need their
		// script object and a frame.
		if (screen == typeof(FPScreenMain)) {
			MenuScenes.EnterMain();
		} else {
			MenuScenes.Scripts(screen);
			Player.Step();
		}

		GameObject.FindWithTag("Scripts").SendMessage(message);
		Player.Run(1f);
		Assert.Equal(scene, Active());
		AssertNoErrors();
	}

	/// <summary>
	/// Pack 1 is the first, pack 2 follows a completed Level10, pack 3 is for sale, pack 4 was
	/// unlocked, pack 5 is for sale.
	/// </summary>
	FPPacksDisplayTouchControl EnterPackSelect(int coins, string param) {
		// groupStatus3 is saved unlocked before boot, which opens the fourth pack.
		ES2.Save((int)FPGroupData.FPGroupStatus.Unlocked, "groupStatus3");
		Boot();
		// Completing Level10 with 30 gives its 3 stars and opens pack 2.
		FPProgressManager.SetLevelCompletedWithScore("Level10", 30);
		FPProgressManager.singleton.SaveCoins(coins);
		FPPacksDisplayTouchControl control = null;
		MenuScenes.On("Main_Packs_Select", () => control = MenuScenes.PackSelect());
		FPSceneManager.TransitionToLevelWithParam("Main_Packs_Select", param);
		Player.Run(2.5f);
		return control;
	}

	[Fact]
	public void PackSelectShowsPlayOrBuySwipesWithinItsPacksAndOpensThePlayableOne() {
		FPPacksDisplayTouchControl control = EnterPackSelect(999, "Pack3");
		// "Pack3" gives index 3, and the strip sits at −8 × index, here −24.
		Assert.Equal(3, control.currentPackIndex);
		Assert.Equal(-24f, control.transform.localPosition.x, 3);

		// Play shows for the open packs 1, 2 and 4, and buy for packs 3 and 5.
		Assert.Equal(new[] { true, true, false, true, false }, control.displayPacks.Select(pack => pack.PlayButton.activeSelf).ToArray());
		Assert.Equal(new[] { false, false, true, false, true }, control.displayPacks.Select(pack => pack.BuyButton.activeSelf).ToArray());
		FPPackDisplay third = control.displayPacks[2];
		Assert.Equal("1000", third.textCoinsRequired.text);
		// The third pack has earned 0 of its 30 stars, while its required text shows the 3 stars
		// earned overall against 45.
		Assert.Equal("0/30", third.textStarsEarned.text);
		Assert.Equal("3/45", third.textStarsRequired.text);
		Assert.Equal("3/30", control.displayPacks[0].textStarsEarned.text);

		// Two swipes left from index 3 stop at 4, the last pack, which is for sale. Tapping it
		// changes neither the scene nor the 999 coins.
		Swipe(-100);
		Swipe(-100);
		Player.Run(0.7f);
		Assert.Equal(4, control.currentPackIndex);
		Tap(new Vector2(0, -2));
		Player.Run(1f);
		Assert.Equal("Main_Packs_Select", Active());
		Assert.Equal(999, ES2.Load<int>("totalCoins"));

		// Three swipes right go back to index 1, with the strip at −8, and tapping opens pack 2's
		// level select.
		Swipe(100);
		Swipe(100);
		Swipe(100);
		Player.Run(0.7f);
		Assert.Equal(1, control.currentPackIndex);
		Assert.Equal(-8f, control.transform.localPosition.x, 3);
		Tap(new Vector2(0, -2));
		Player.Run(1f);
		Assert.Equal("LevelSelectPack02", Active());
		AssertNoErrors();
	}

	[Fact]
	public void BuyingAPackTakesItsCoinsUnlocksItAndOpensItAndKeepsTheRestAfterARelaunch() {
		// "Pack2" selects index 2, the third pack, priced 1000. A tap with 1200 coins leaves 200,
		// saves groupStatus2 as unlocked, opens Level21's pack and enters LevelSelectPack03.
		EnterPackSelect(1200, "Pack2");

		Tap(new Vector2(0, -2));
		Player.Run(1f);
		Assert.Equal("LevelSelectPack03", Active());
		Assert.Equal(200, ES2.Load<int>("totalCoins"));
		Assert.Equal((int)FPGroupData.FPGroupStatus.Unlocked, ES2.Load<int>("groupStatus2"));
		Assert.NotEqual(FPLevelData.FPStageStatus.Locked, FPSceneManager.GetLevelDataByName("Level21").status);
		AssertNoErrors();

		Relaunch();
		// After the relaunch, the coins and the unlocked Level21 are read back from saved data.
		Boot();
		Assert.Equal(200, FPProgressManager.singleton.totalCoins);
		Assert.Equal(200, ES2.Load<int>("totalCoins"));
		Assert.NotEqual(FPLevelData.FPStageStatus.Locked, FPSceneManager.GetLevelDataByName("Level21").status);
	}

	[Fact]
	public void LevelSelectShowsLocksAndStarsAndOpensOnlyUnlockedLevels() {
		Boot();
		// A score of 20 earns Level01 two stars at its own thresholds; Level02 opens and Level03
		// stays locked.
		FPProgressManager.SetLevelCompletedWithScore("Level01", 20);
		FPScreenSelectLevel screen = null;
		FPLevelDisplay[] tiles = null;
		MenuScenes.On("LevelSelectPack01", () => {
			screen = MenuScenes.Scripts<FPScreenSelectLevel>();
			GameObject banner = new GameObject("Banner");
			banner.tag = "AdBanner";
			banner.AddComponent<PriretroAddBanner>();
			tiles = new[] { MenuScenes.LevelTile(0, new Vector2(-2, 0)), MenuScenes.LevelTile(1, new Vector2(0, 0)), MenuScenes.LevelTile(2, new Vector2(2, 0)) };
		});
		FPSceneManager.TransitionToLevel("LevelSelectPack01");
		Player.Run(1f);
		AdsController.instance.ShowBannerBottom();

		// The flags run in this order: lock, title, three filled stars, then three empty stars.
		Func<FPLevelDisplay, bool[]> shown = tile => new[] { tile.spriteLock, tile.textLevelTitle }.Concat(tile.starsFilled).Concat(tile.starsEmpty).Select(t => t.gameObject.activeSelf).ToArray();
		Assert.Equal(new[] { false, true, true, true, false, false, false, true }, shown(tiles[0]));
		Assert.Equal(new[] { false, true, false, false, false, true, true, true }, shown(tiles[1]));
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, shown(tiles[2]));

		// A null sender and a non-tile object are ignored. Tapping the locked tile at x 2 opens
		// nothing and the banner stays.
		screen.LevelBtnPressed(null);
		screen.LevelBtnPressed(screen.gameObject);
		Tap(new Vector2(2, 0));
		Player.Run(1f);
		Assert.Equal("LevelSelectPack01", Active());
		Assert.True(Player.bannerShowing);

		// Tapping the unlocked Level02 tile opens it and hides the banner.
		Tap(new Vector2(0, 0));
		Player.Run(1f);
		Assert.Equal("Level02", Active());
		Assert.False(Player.bannerShowing);
		AssertNoErrors();
	}
}
