using UnityEngine;

public class FPPoolsManager : MonoBehaviour {
	public GameObject poolsPrefab;
	
	// Use this for initialization
	void Start () {
		// Pools are created only if no object tagged "Pools" exists, so reloading a scene does not
		// duplicate them.
		GameObject pools = GameObject.FindGameObjectWithTag ("Pools");
		if (pools == null) {
			Instantiate (poolsPrefab);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
