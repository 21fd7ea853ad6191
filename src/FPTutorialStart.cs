using UnityEngine;

public class FPTutorialStart : MonoBehaviour {
	bool isTransitioning;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
			// A held touch stays counted every frame, so this flag keeps the transition from being
			// requested repeatedly.
			if (!isTransitioning) {
				isTransitioning = true;
				FPSceneManager.TransitionToLevel ("LevelTutorial");
			}
		}

	}
}
