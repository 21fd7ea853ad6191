using UnityEngine;

public class FPAppManager : MonoBehaviour {
    // Use this for initialization
    void Start() {
        // vSync is off so the frame rate cap of 50 takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 50;
    }

    // Update is called once per frame
    void Update() {
    }

    void OnApplicationQuit() {
        Profile.PrintResults();
    }
}
