/*
 * Points the arrow from the spawn location toward its direction point when the scene starts.
 */
using System;
using UnityEngine;
using TORVONO;

public class FPSpawnerView : MonoBehaviour
{
	public Transform arrowPivot;
	public Transform spawnLocation;
	public Transform spawnLocationDirection;
	// Use this for initialization
	void Start ()
	{
		// Atan2 of the local-position offset, converted to degrees. Example: an offset of (1, 1)
		// gives 45 degrees around z.
		double arrow = Mathf.Atan2 (spawnLocationDirection.localPosition.y - spawnLocation.localPosition.y,
			spawnLocationDirection.localPosition.x - spawnLocation.localPosition.x) * 180f / Math.PI;

		Debug.Log ("Angle: " + arrow);
		arrowPivot.localEulerAngles = new Vector3 (0f, 0f, (float)arrow);
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
