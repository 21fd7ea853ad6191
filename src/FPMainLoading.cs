using UnityEngine;
using System.Collections;

public class FPMainLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadMain());
	}

	IEnumerator LoadMain() {
		// Holds the splash screen for one second before loading the Main scene.
		yield return new WaitForSeconds (1.0f);

		Application.LoadLevel ("Main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
