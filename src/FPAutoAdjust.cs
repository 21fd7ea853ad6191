/*
 * Sizes and places a tk2d sprite against the tk2d camera's screen, once, in Start. The sprite is
 * stretched first (width, then height). It is then moved to the screen centre and then to the left
 * edge, so a later anchor overrides an earlier one. Last, SetPosOffset adds percentage offsets of
 * the scaled resolution to wherever the anchors left it. A tiled sprite has its dimensions
 * changed, while a plain sprite has its scale changed.
 */
using UnityEngine;

public class FPAutoAdjust : MonoBehaviour {

	public bool fitWidth = false;
	public bool fitHeight = false;
	public bool anchorMidScreen = false;
	public bool anchorLeftScreen = false;

	public bool shouldOffsetX = false;
	public float offsetXPercent = 0.0f;

	public bool shouldOffsetY = false;
	public float offsetYPercent = 0.0f;

	private tk2dBaseSprite baseSprite;
	private tk2dTiledSprite tiledSprite;
	/// <summary>
	/// Filled in Start before any fit step runs, because the plain-sprite branches of FitWidth and
	/// FitHeight read it.
	/// </summary>
	private Vector2 sizeScreenRes;

	private float anchorLeftOffset;

	// Use this for initialization
	void Start () {
		baseSprite = GetComponent<tk2dBaseSprite>();
		tiledSprite = GetComponent<tk2dTiledSprite>();

		sizeScreenRes.x = tk2dCamera.Instance.ScreenExtents.width;
		sizeScreenRes.y = tk2dCamera.Instance.ScreenExtents.height;

		if (fitWidth) {
			FitWidth();
		}

		if (fitHeight) {
			FitHeight();
		}

		if (anchorMidScreen) {
			SetPosMidScreen();
		}

		if (anchorLeftScreen) {
			AnchorLeft();
		}

		SetPosOffset();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void AnchorLeft()
	{
		// Moves to the screen's left edge at mid height; SetPosOffset runs after this, so offsets are
		// measured from that edge.
		anchorLeftOffset = tk2dCamera.Instance.ScreenExtents.x;
		transform.position = new Vector3(anchorLeftOffset, 0, 0);
	}

	void FitWidth()
	{		
		// A tiled sprite takes priority. The plain sprite's scale is touched only when no tiled
		// sprite was found.
		if (tiledSprite) {
			var resolution = tk2dCamera.Instance.TargetResolution;
            // Target width times the screen scale, e.g. 960 × 1.5 = 1440, which gives dimensions.x
            // = 1475 below.
            resolution.x *= FPCommonUtil.GetScreenScale();
			var vector = tiledSprite.dimensions;
			// The extra 35 pixels make the strip slightly wider than the screen.
			vector.x = resolution.x + 35;
			tiledSprite.dimensions = vector;
		} else if (baseSprite) {
			var vector = (Vector2) baseSprite.scale;
			vector.x = sizeScreenRes.x;
			baseSprite.scale = vector;
		}
	}

	void FitHeight()
	{
		if (tiledSprite) {
			var vector = tiledSprite.dimensions;
			// Uses the camera's native resolution height without the screen scale that FitWidth
			// applies.
			vector.y = tk2dCamera.Instance.nativeResolutionHeight;
			tiledSprite.dimensions = vector;
		} else if (baseSprite) {
			var vector = (Vector2) baseSprite.scale;
			vector.y = sizeScreenRes.y;
			baseSprite.scale = vector;
		}
	}

	void SetPosMidScreen()
	{
		transform.position = new Vector3(0, 0, 0);
	}	

	void SetPosOffset()
	{
		Vector2 scaledResolution = tk2dCamera.Instance.ScaledResolution;

		Vector3 position = transform.position;
		Vector3 offset = new Vector3(0, 0, 0);
		
		if (shouldOffsetX) {
			// The percent is a fraction of the scaled resolution: width 1024 with offsetXPercent
			// 0.25 adds 256 to x.
			offset.x = scaledResolution.x * offsetXPercent;
		}
		
		if (shouldOffsetY) {
			offset.y = scaledResolution.y * offsetYPercent;
			
		}
		
		position.x += offset.x;
		position.y += offset.y;
		
		transform.position = position;
	}
}
