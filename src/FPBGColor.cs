/*
 * Drives a gradient shader on the attached SpriteRenderer's material. Start sets its colors, range
 * and rotation once. While animate is true, Update rewrites _Range every frame from AnimateFloat.
 */
using UnityEngine;

public class FPBGColor : MonoBehaviour {

	public Color colorTop;
	public Color colorBottom;
	public float range;
	public float rotation;

	[Header("Animate Background")]
	public bool animate;
	public float rangeOffsetStart;
	public float rangeOffsetEnd;
	public float rotationOffsetStart; //for future use
	public float rotationOffsetEnd;
	
	public float floatSpeed;
	private float t = 0.0f;

	// Use this for initialization
	void Start () {
	
		transform.GetComponent<SpriteRenderer>().material.SetColor("_ColorTop", colorTop);
		// _ColorMiddle gets colorTop, so the gradient has just two distinct colors.
		transform.GetComponent<SpriteRenderer>().material.SetColor("_ColorMiddle", colorTop);
		transform.GetComponent<SpriteRenderer>().material.SetColor("_ColorBottom", colorBottom);
		transform.GetComponent<SpriteRenderer>().material.SetFloat("_Range", range);
		transform.GetComponent<SpriteRenderer>().material.SetFloat("_RotationDegrees", rotation);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (animate)
		{
			transform.GetComponent<SpriteRenderer>().material.SetFloat("_Range", AnimateFloat(range, rangeOffsetStart, rangeOffsetEnd));
		}
	}
	
	private float AnimateFloat(float floatOrigin, float offsetStart, float offsetEnd)
	{
		t = floatSpeed * Time.deltaTime;
		
		float floatStart = floatOrigin - offsetStart;
		float floatEnd = floatOrigin + offsetEnd;
		
		// Driven by absolute Time.time, so the swing's phase doesn't depend on when animate was
		// switched on; e.g. range 5, offsets 1 and 2, speed 1 runs from 4 to 7 and back, 3 seconds
		// per leg.
		float resultFloat = Mathf.PingPong(Time.time * floatSpeed, floatEnd - floatStart) + floatStart;
		
		return resultFloat;
	}
}
