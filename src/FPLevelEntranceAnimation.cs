using UnityEngine;

/// <summary>
/// Holds no behaviour; PlayEnterAnimation does nothing.
/// </summary>
public class FPLevelEntranceAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayEnterAnimation() {

	}
}
