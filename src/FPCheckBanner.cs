/*
 * Moves this object's tk2dCameraAnchor to the whitoutAds pixel offset once no-ads has been
 * purchased. This is checked in Start and on any later RearrangeButton call, and the offset is
 * otherwise left unchanged.
 */
using UnityEngine;
using Priretro.Ads;

public class FPCheckBanner : MonoBehaviour {

	public tk2dCameraAnchor camAnchor;
	bool testPurchasedNoAds;

	public Vector2 whitoutAds;

	// Use this for initialization
	void Start () {
		testPurchasedNoAds = false;
		camAnchor = GetComponent <tk2dCameraAnchor>();
		this.RearrangeButton ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void RearrangeButton ()
	{
		if (AdsController.instance != null)
		{
			if (AdsController.instance.PurchasedNoAds)
			{
				camAnchor.AnchorOffsetPixels = new Vector2(whitoutAds.x, whitoutAds.y);
			}
		}

		else
		{
			// With no AdsController instance, only testPurchasedNoAds decides, and Start sets it
			// false.
			if (testPurchasedNoAds)
			{
				camAnchor.AnchorOffsetPixels = new Vector2(whitoutAds.x, whitoutAds.y);
			}
		}
	}
}
