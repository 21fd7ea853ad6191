using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The star HUD: one filled-star object per star, hidden until the goals earn that star.
/// </summary>
public class FPStarCounter : MonoBehaviour {

	public List<GameObject> filledStars = new List<GameObject>();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Shows the filled star for starID 0, 1 or 2.
	/// </summary>
	public void fillCollectible(int starID)
	{
		filledStars[starID].SetActive(true);
	}
}
