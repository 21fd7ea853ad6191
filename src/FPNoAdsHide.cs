using UnityEngine;
using Priretro.Ads;

public class FPNoAdsHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Checked only at Start, so a purchase made afterwards leaves this object in place.
		if (AdsController.instance != null && AdsController.instance.PurchasedNoAds == true)
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
