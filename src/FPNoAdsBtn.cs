/*
 * Hides this button and removes ad banners once ads are removed, using the saved removeAds flag at
 * Start and the controller's PurchasedNoAds flag. Update polls PurchasedNoAds until the first true
 * reading, then destroys the banner once and hides the button. noRemove keeps the button visible.
 * RemoveAds is the press handler.
 */
using UnityEngine;
using Priretro.Ads;

public class FPNoAdsBtn : MonoBehaviour {

	public bool bRemoveAds;
	public bool noRemove = false;
	/// <summary>
	/// Limits Update's DestroyBanner call and hiding to a single run.
	/// </summary>
	bool runnedAlready = false;

	tk2dSprite _sprite;
	BoxCollider _collider;
	Color _hide;
	bool isHidden = false;

	void OnEnable()
	{
		FPProgressManager.Coinsload += CoinsLoaded;
	}

	void OnDisable()
	{
		FPProgressManager.Coinsload -= CoinsLoaded;
	}

	void CoinsLoaded()
	{
		// isHidden makes HideBanner run once across repeated coin-load events.
		if (AdsController.instance != null && AdsController.instance.PurchasedNoAds == true && isHidden == false) {
			isHidden = true;
			AdsController.instance.HideBanner ();
		}
	}

	// Use this for initialization
	void Start () {

		_sprite = GetComponent<tk2dSprite> ();
		_collider = GetComponent<BoxCollider> ();

		_hide = _sprite.color;
		// Same RGB as the sprite with alpha zero, so hiding only makes it transparent.
		_hide.a = 0f;

		if (FPProgressManager.singleton.removeAds == true && noRemove == false) {

			if (_sprite) {
				_sprite.color = _hide;
			}

			if (_collider) {
				_collider.enabled = false;
			}
		}

		if (AdsController.instance != null && AdsController.instance.PurchasedNoAds == true && noRemove == false) {
			AdsController.instance.DestroyBanner ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (AdsController.instance != null && AdsController.instance.PurchasedNoAds == true && runnedAlready == false) {
			AdsController.instance.DestroyBanner ();
			runnedAlready = true;

			if (noRemove == false) {
				if (_sprite) {
					_sprite.color = _hide;
				}

				if (_collider) {
					_collider.enabled = false;
				}
			}

		}
	}

	public void RemoveAds ()
	{
		Debug.Log ("remove ads");
		TORVONO.FlurryAnalytics.Instance.LogEvent ("Remove Ads");
		FPProgressManager.singleton.RemoveAds ();
		// Disabling the collider blocks repeat presses.
		GetComponent<BoxCollider> ().enabled = false;
	}
}
