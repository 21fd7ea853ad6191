/*
 * Waits two seconds after start, then logs an install event on a first run or calls AdManager.Init
 * when ads have not been removed. While enabled it listens for ad callbacks: once the config loads
 * it requests the "cross-promo" interstitial, and when that interstitial is reported available and
 * ready it logs and shows it. Closing any ad disables the component, and OnDisable then
 * unsubscribes all three handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORVONO;
using Tapdaq;

public class FPCrossPromo : MonoBehaviour {
    bool firstStart;
   
    void Start() {
        StartCoroutine(StartLate());
    }

    IEnumerator StartLate() {
        yield return new WaitForSeconds(2f);

        Debug.Log("Game started!");
        //for first run check
        firstStart = FPProgressManager.IsFirstStart();

        // The branch reads the static isFirstStart, so on a first run AdManager.Init is skipped
        // here.
        if (FPProgressManager.isFirstStart) {
            Debug.Log("Game First Start!");
            FlurryAnalytics.Instance.LogEvent("Bounce Fill Installed");
        } else if (FPProgressManager.singleton.removeAds == false) {
            AdManager.Init();
        }
    }


    // Update is called once per frame
    void Update() {

    }

    void OnEnable() {
        Debug.Log("FPProgressManager.IsFirstStart(): " + FPProgressManager.isFirstStart);
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.AdClosed += OnAdClosed;
    }

    void OnDisable() {
        TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        TDCallbacks.AdAvailable -= OnAdAvailable;
        TDCallbacks.AdClosed -= OnAdClosed;
    }

    void OnTapdaqConfigLoaded() {
        Debug.Log("------------------OnTapdaqConfigLoaded------------------");

        // The tag must match the one checked in OnAdAvailable.
        if (FPProgressManager.isFirstStart == false && FPProgressManager.singleton.removeAds == false) {
            AdManager.LoadInterstitial("cross-promo");
        }
    }

    void OnAdAvailable(TDAdEvent e) {
        Debug.Log("------------------OnAdAvailable------------------");
        // Fires for every available ad; the type and tag checks narrow it to the cross-promo
        // interstitial.
        if (FPProgressManager.isFirstStart == false && FPProgressManager.singleton.removeAds == false  && e.adType == "INTERSTITIAL" && e.tag == "cross-promo" && AdManager.IsInterstitialReady("cross-promo")) {
            Debug.Log("Show Cross Promotion ****");
            FlurryAnalytics.Instance.LogEvent("Show Cross Promotion");
            AdManager.ShowInterstitial("cross-promo");
        }
    }

    void OnAdClosed(TDAdEvent e) {
        // Any closed ad, not only the cross-promo, ends this component's handling.
        enabled = false;

    }
}
