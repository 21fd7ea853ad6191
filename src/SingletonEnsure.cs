using UnityEngine;

public class SingletonEnsure : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		SingletonMonoBehaviour.Ensure();


	}
}
