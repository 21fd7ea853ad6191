/*
 * At Start, after delayStart, releases a list of bodies one by one by making each non-kinematic,
 * waiting 0.1 s after each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FullInspector;

public class FPSelectLevelBallTimer : BaseBehavior {
    public List<Rigidbody2D> spritesBody;
	private float delayStart = 0;
	private float interval = 0.1f;

	// Use this for initialization
	void Start () {
		StartCoroutine(DropSpritesInOrder());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator DropSpritesInOrder()
	{
		// Even a zero wait yields until the next frame.
		yield return new WaitForSeconds(delayStart);

		for(var i=0; i < spritesBody.Count; i++)
		{
			var body = spritesBody[i];
			body.isKinematic = false;
			yield return new WaitForSeconds(interval);
		}		
	}
}
