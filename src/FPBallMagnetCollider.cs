using UnityEngine;

/// <summary>
/// Both trigger handlers filter by tag but take no action.
/// </summary>
public class FPBallMagnetCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.CompareTag("Goal"))
		{

		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.CompareTag("FingerMagnet"))
		{
			
		}
	}
}
