/*
 * Pauses and resumes a level by freezing Time.timeScale and playing tweens tagged "EnterPause" or
 * "ExitPause". Resuming takes two calls: ResumeGame starts the exit tweens, and only
 * ResumeGameAnimationCompleted restores time and the pause button.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine.SceneManagement;

public class FPPauseGame : MonoBehaviour {
    private List<IHOTweenComponent> tweensEnterPause;
    private List<IHOTweenComponent> tweensExitPause;
    public BoxCollider pauseBtnCollider;
    private FPLevelManager levelManager;
    
    // Use this for initialization
    void Start () {
        // New HOTween tweens run on unscaled time, so the pause tweens still play while timeScale
        // is 0.
        HOTween.defUpdateType = UpdateType.TimeScaleIndependentUpdate;
        pauseBtnCollider = GameObject.Find ("BtnPause").GetComponent<BoxCollider>();
        GameObject levelManagerObj = GameObject.FindGameObjectWithTag ("Scripts");
        levelManager = levelManagerObj.GetComponent<FPLevelManager>();
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    public void PauseGame() {
        levelManager.isGamePaused = true;
        if (tweensEnterPause == null) {
            // Fetched on the first pause and reused, so tweens given this id later are not
            // included.
            tweensEnterPause = HOTween.GetTweensById ("EnterPause", true);
        }
        Time.timeScale = 0f;
        for (int i = 0; i < tweensEnterPause.Count; i++) {
            IHOTweenComponent tween = tweensEnterPause[i];
            tween.Restart ();
            tween.Play ();
        }
        
        // Blocks a second pause until ResumeGameAnimationCompleted turns the collider back on.
        pauseBtnCollider.enabled = false;
        // Starts a timed analytics event named after the scene; ResumeGame ends it under the same
        // name.
        TORVONO.FlurryAnalytics.Instance.LogEvent ("Level " + SceneManager.GetActiveScene ().name + " Paused", true);
    }
    
    public void ResumeGame() {
        TORVONO.FlurryAnalytics.Instance.EndTimedEvent ("Level " + SceneManager.GetActiveScene ().name + " Paused", null);
        levelManager.isGamePaused = false;
        if (tweensExitPause == null) {
            tweensExitPause = HOTween.GetTweensById ("ExitPause", true);
        }
        for (int i = 0; i < tweensExitPause.Count; i++) {
            IHOTweenComponent tween = tweensExitPause[i];
            tween.Restart ();
            tween.Play ();
        }
    }
    
    public void ResumeGameAnimationCompleted() {
        Time.timeScale = 1f;
        pauseBtnCollider.enabled = true;
    }
}
