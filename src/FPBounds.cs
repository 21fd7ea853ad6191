/*
 * At Start, places four border objects just outside the screen edges, sized from the tk2d screen
 * extents and the bounds of one reference sprite.
 */
using UnityEngine;

public class FPBounds : MonoBehaviour {

	public Transform transformBoundsBtm;
	public Transform transformBoundsTop;
	public Transform transformBoundsLeft;
	public Transform transformBoundsRight;
	public tk2dSprite spriteBound;

	// Use this for initialization
	void Start () {
		SetupBounds();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetupBounds()
	{
		var screenSize = new Vector2(
			tk2dCamera.Instance.ScreenExtents.width,
			tk2dCamera.Instance.ScreenExtents.height
			);
		var boundSize = spriteBound.GetBounds().size;

		// top bottom bounds
		var scaleTopBtmBound = new Vector3(screenSize.x / boundSize.x, 1, 1);

		// btm bound
		var positionBtmBound = new Vector3(0, screenSize.y / -2 - boundSize.y / 2, 0);
		transformBoundsBtm.localScale = scaleTopBtmBound;
		transformBoundsBtm.position = positionBtmBound;
		
		var positionTopBound = new Vector3(0, screenSize.y / 2 + boundSize.y / 2, 0);
		transformBoundsTop.localScale = scaleTopBtmBound;
		transformBoundsTop.position = positionTopBound;

		// Same idea vertically: the side strips are scaled by screen height over sprite height and
		// centred half a sprite outside each side.
		var scaleLeftRightBound = new Vector3(1, screenSize.y / boundSize.y, 1);

		var positionLeftBound = new Vector3(screenSize.x / -2 - boundSize.x / 2, 0);
		transformBoundsLeft.localScale = scaleLeftRightBound;
		transformBoundsLeft.position = positionLeftBound;
		
		var positionRightBound = new Vector3(screenSize.x / 2 + boundSize.x / 2, 0);
		transformBoundsRight.localScale = scaleLeftRightBound;
		transformBoundsRight.position = positionRightBound;
	}
}
