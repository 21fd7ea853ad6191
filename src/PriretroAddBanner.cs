/*
 * Shows or hides the bottom banner ad based on purchase state. While enabled, it listens to
 * FPProgressManager.Coinsload and hides the banner if no-ads was purchased or removeAds is set.
 * Three seconds after Start it runs the same check, and otherwise shows the banner when
 * showBannerOnStart is on. The showed and isHidden flags keep repeated show and hide calls from
 * reaching the ads controller; ShowBanner clears isHidden and HideBanner clears showed, so each
 * re-arms the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PriretroAddBanner : MonoBehaviour {

    public bool showBannerOnStart = false;

    bool runnedAlready = false;

    void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps a disabled or destroyed object
        // from receiving the event.
        FPProgressManager.Coinsload += CoinsLoaded;
    }

    void OnDisable()
    {
        FPProgressManager.Coinsload -= CoinsLoaded;
    }


    void CoinsLoaded() {
        if (Priretro.Ads.AdsController.instance != null)
        {

            if (Priretro.Ads.AdsController.instance.PurchasedNoAds || SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds)
            {
                // isHidden keeps the controller's HideBanner from running again until ShowBanner.
                if(!isHidden){
                    isHidden = true;
					Priretro.Ads.AdsController.instance.HideBanner();
                }
            }
        }		
	}

    bool showed = false;
    bool isHidden = false;
    void Start() {
        StartCoroutine(CheckPurchases()); 
    }
 
	IEnumerator CheckPurchases (){
		// The 3-second wait gives purchase and progress state time to load before the check runs.
		yield return new WaitForSeconds(3.0f);
         if (Priretro.Ads.AdsController.instance != null)
        {
        
            if (Priretro.Ads.AdsController.instance.PurchasedNoAds || SingletonMonoBehaviour<FPProgressManager>.singleton.removeAds)
            {
                if(!isHidden){
                    isHidden = true;
					Priretro.Ads.AdsController.instance.HideBanner();
                }
            } else {
                if(showBannerOnStart){
					Debug.Log("Showing banner 0 ++++++++++++++++++++++++++++++++++");
                    ShowBanner();
                }
                    
            }
        }
	}
	
    public void ShowBanner() {
        // showed makes repeated calls a no-op until HideBanner resets it.
        if (Priretro.Ads.AdsController.instance != null && !showed)
        {
			showed = true;
			isHidden = false;
			Debug.Log("Showing banner 1 ++++++++++++++++++++++++++++++++++");
            Priretro.Ads.AdsController.instance.ShowBannerBottom();
        }
    }

    public void HideBanner()
    {

        if (Priretro.Ads.AdsController.instance != null && !isHidden)
        {
			Debug.Log("Hiding banner 0 ++++++++++++++++++++++++++++++++++");
            isHidden = true;
            Priretro.Ads.AdsController.instance.HideBanner();
        }

        // This resets even when nothing was hidden, so a later ShowBanner can show the banner
        // again.
        showed = false;
    }
}
