using UnityEngine;

public class FPPageSetting : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the top banner each time the settings scene starts.
		FPProgressManager.singleton .ShowAdBannerTop ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BackBtnPressed () {
		FPSceneManager.TransitionToLevel ("Main");
	}
}
