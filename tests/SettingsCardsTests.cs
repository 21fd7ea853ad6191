/*
 * Tests the settings cards: the language picker, the purchase card, the restore-purchase card and
 * the swipeable card carousel. Most tests Boot first so the progress manager, localization and
 * billing listeners are up. RestoreCard and Card build cards by hand, and the restore tests go
 * through Google billing events and the saved removeAds flag that AdsController reads.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using Prime31;
using Priretro.Ads;
using Xunit;

public class SettingsCardsTests : GameTest {
	static FPCardDisplayRestorePurchase RestoreCard() {
		FPCardDisplayRestorePurchase card = Make<FPCardDisplayRestorePurchase>("CardRestore");
		card.statusText = card.Add<tk2dTextMesh>();
		return card;
	}

	/// <summary>
	/// A card made from a prefab, so its button is in the list when it wakes, as in a scene.
	/// </summary>
	static FPCardDisplay Card(Transform row) {
		GameObject prefab = Player.Prefab("Card");
		GameObject button = new GameObject("Btn");
		button.transform.parent = prefab.transform;
		// Every button body starts kinematic, and the carousel test expects only the card in view
		// to have its body turned dynamic.
		button.AddComponent<Rigidbody2D>().isKinematic = true;
		FPCardDisplay card = prefab.AddComponent<FPCardDisplay>();
		card.buttons.Add(button.transform);
		// Instantiate copies the prefab and remaps the list entry to the copy's own Btn child, so
		// each card owns its button.
		card = Object.Instantiate(card);
		card.transform.parent = row;
		return card;
	}

	[Fact]
	public void LanguagePickerCyclesWithWrapAndSetLangSavesReloadsMainAndLastsToTheNextBoot() {
		Boot();
		FPCardDisplayChangeLanguage card = Make<FPCardDisplayChangeLanguage>("CardLanguage");
		tk2dTextMesh label = card.textLanguage = card.Add<tk2dTextMesh>();
		Player.Step();
		// The order wraps: English goes forward to Japanese, two steps back reach Chinese, and one
		// step forward from Chinese returns to English.
		Assert.Equal("English", label.text);
		card.NextLangSelect();
		Assert.Equal("Japanese", label.text);
		card.PrevLangSelect();
		card.PrevLangSelect();
		Assert.Equal("Chinese", label.text);
		card.NextLangSelect();
		Assert.Equal("English", label.text);

		// One step back from English picks Chinese. SetLang saves "Chinese (Chinese)" under
		// prefLang, loads Main within a second and switches the ScriptLocalization strings.
		card.PrevLangSelect();
		card.SetLang();
		Player.Run(1f);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		Assert.Equal("Chinese (Chinese)", ES2.Load<string>("prefLang"));
		Assert.Equal("恢复失败。", ScriptLocalization.TextRestoreFailed);

		// After a relaunch the saved language is applied at boot, so the label and the strings
		// stay Chinese.
		Relaunch();
		Boot();
		card = Make<FPCardDisplayChangeLanguage>("CardLanguage");
		label = card.textLanguage = card.Add<tk2dTextMesh>();
		Player.Step();
		Assert.Equal("Chinese", label.text);
		Assert.Equal("正在恢复...", ScriptLocalization.TextRestoring);
		AssertNoErrors();
	}

	[Fact]
	public void PurchaseCardShowsSuccessOnlyToAPremiumUserAndThePriceReadsBuy() {
		Boot();
		FPCardDisplayIAPBuy card = Make<FPCardDisplayIAPBuy>("CardBuy");
		card.statusText = card.Add<tk2dTextMesh>();
		// The "-" placeholder shows that the card clears its status for a user who is not premium.
		card.statusText.text = "-";
		card.priceText = Make<tk2dTextMesh>("Price");
		Player.Step();
		Assert.Equal(string.Empty, card.statusText.text);
		Assert.Equal("BUY", card.priceText.text);

		// With isPremiumUser set, a new card shows the purchase success text.
		FPProgressManager.singleton.isPremiumUser = true;
		card = Make<FPCardDisplayIAPBuy>("CardBuy");
		card.statusText = card.Add<tk2dTextMesh>();
		Player.Step();
		Assert.Equal(ScriptLocalization.TextPurchaseSuccess, card.statusText.text);
		AssertNoErrors();
	}

	[Fact]
	public void RestoreShowsRestoringThenFailedWhenBillingFailsOrTheProductIsNotOwned() {
		FPCardDisplayRestorePurchase card = RestoreCard();
		// Without Boot the restore fails at once.
		card.Restore();
		Assert.Equal(ScriptLocalization.TextRestoreFailed, card.statusText.text);

		Boot();
		string shown = null;
		// The handler reads the status at the moment the inventory query succeeds, which shows
		// Restoring is on screen before the result. The product is not owned, so the status ends
		// as failed and removeAds stays false.
		GoogleIABManager.queryInventorySucceededEvent += (purchases, skus) => shown = card.statusText.text;
		card = RestoreCard();
		card.Restore();
		Assert.Equal(ScriptLocalization.TextRestoring, shown);
		Assert.Equal(ScriptLocalization.TextRestoreFailed, card.statusText.text);
		Assert.False(ES2.Load<bool>("removeAds"));
	}

	[Fact]
	public void RestoreOfAnOwnedPurchaseShowsOkAndRemovesAdsAndALeftCardHearsNothing() {
		Boot();
		FPCardDisplayRestorePurchase left = RestoreCard();
		FPCardDisplayRestorePurchase card = RestoreCard();
		Player.Step();
		// The destroyed card must not get the restore result: its status stays empty and no error
		// is logged.
		Object.Destroy(left.gameObject);
		Player.Step();

		// With the removeAds sku owned, Restore shows OK, saves removeAds and sets PurchasedNoAds.
		Player.OwnProduct(FPCardDisplayRestorePurchase.removeAdsSku);
		card.Restore();
		Assert.Equal(ScriptLocalization.TextRestoreOK, card.statusText.text);
		Assert.Equal(string.Empty, left.statusText.text);
		Assert.True(ES2.Load<bool>("removeAds"));
		Assert.True(AdsController.instance.PurchasedNoAds);
		AssertNoErrors();
	}

	[Fact]
	public void CarouselGoesToTheNamedCardAndSwipesOneCardAtATimeWithinTheEnds() {
		Boot();
		Transform row = null;
		// The cards are built in the load callback, so they exist when MainPageSetting wakes.
		AdsScenes.OnLoad(scene => {
			FPCardsDisplayTouchControl control = Make<FPCardsDisplayTouchControl>("Cards");
			row = control.transform;
			for (int i = 0; i < 3; i++) {
				control.displayCards.Add(Card(row));
			}
		});
		// The "Card1" param picks the second card, which puts the row at x -8, one card width of 8
		// to the left.
		FPSceneManager.TransitionToLevelWithParam("MainPageSetting", "Card1");
		Player.Run(2f);
		Assert.Equal(-8f, row.localPosition.x, 3);
		Rigidbody2D[] bodies = row.GetComponentsInChildren<Rigidbody2D>();
		Assert.True(bodies[0].isKinematic);
		Assert.False(bodies[1].isKinematic);

		float fall = bodies[1].velocity.y;
		// A swipe of -100 moves on by one card: the next card's body turns dynamic, and the body
		// in view gets a higher vertical velocity. Two swipes reach the last card at -16.
		Swipe(-100);
		Assert.True(bodies[1].velocity.y > fall);
		Assert.False(bodies[2].isKinematic);
		Swipe(-100);
		Player.Run(1f);
		Assert.Equal(-16f, row.localPosition.x, 3);

		// Three swipes back stop at the first card at 0 and do not go past it.
		Swipe(100);
		Swipe(100);
		Swipe(100);
		Player.Run(1f);
		Assert.Equal(0f, row.localPosition.x, 3);
		Assert.False(bodies[0].isKinematic);

		// Without a param the carousel opens at the first card.
		FPSceneManager.TransitionToLevel("MainPageSetting");
		Player.Run(2f);
		Assert.Equal(0f, row.localPosition.x, 3);
		AssertNoErrors();
	}
}
