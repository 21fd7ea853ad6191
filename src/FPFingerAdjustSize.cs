/*
 * Scales this object in x and y to a fingertip-sized area. That is 0.7 inch at the device DPI,
 * converted to world units through the screen scale, with a floor of 1.5.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Security.Cryptography;

public class FPFingerAdjustSize : MonoBehaviour {

	private float pixelSize;
	public float unitSize;
	private float touchSizeInch = 0.7f;
	public float dpi = 72;
	
	private float minUnitSize = 1.5f;
	
	// Use this for initialization
	private void Start () {
		
		dpi = GetDeviceDPI();
		
		pixelSize = touchSizeInch * GetDeviceDPI();
		unitSize = pixelSize / (FPCommonUtil.pixelPerMeter / FPCommonUtil.GetScreenScale()) * 1f;
		
		if (unitSize < minUnitSize)
		{
			unitSize = minUnitSize;
		}
		
		Vector3 scale = transform.localScale;
		scale.x = unitSize;
		scale.y = unitSize;
		
		transform.localScale = scale;

	}
	
	public float GetDeviceDPI()
	{
		
		// Readings of 50 or less count as unknown; the fallback is 109 in the editor and 72
		// elsewhere.
		if (Screen.dpi > 50)
		{
			return Screen.dpi;
		}
		
		if (Application.isEditor) return 109;
	
		return 72;
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
