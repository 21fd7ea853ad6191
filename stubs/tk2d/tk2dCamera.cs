// Stand-in for 2D Toolkit's camera, resolution override and camera anchor: sizes from the screen, no rendering.
using UnityEngine;

public class tk2dCamera : MonoBehaviour {

	static tk2dCamera instance;

	public int nativeResolutionWidth = 640;
	public int nativeResolutionHeight = 960;

	[SerializeField]
	tk2dCameraResolutionOverride currentResolutionOverride = new tk2dCameraResolutionOverride();

	/// <summary>
	/// The scene's camera: the last one that woke.
	/// </summary>
	public static tk2dCamera Instance {
		get { return instance; }
	}

	public tk2dCameraResolutionOverride CurrentResolutionOverride {
		get { return currentResolutionOverride; }
	}

	/// <summary>
	/// The screen in pixels.
	/// </summary>
	public Vector2 TargetResolution {
		get { return new Vector2(Screen.width, Screen.height); }
	}

	public Vector2 ScaledResolution {
		get { return TargetResolution * GetScale(); }
	}

	/// <summary>
	/// The scaled resolution in world units (100 pixels a unit), centred on 0.
	/// </summary>
	public Rect ScreenExtents {
		get {
			Vector2 size = ScaledResolution / 100f;
			return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
		}
	}

	void Awake () {
		instance = this;
	}

	float GetScale () {
		if (currentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitHeight) {
			return nativeResolutionHeight / TargetResolution.y;
		}
		if (currentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitWidth) {
			return nativeResolutionWidth / TargetResolution.x;
		}
		return 1;
	}
}

[System.Serializable]
public class tk2dCameraResolutionOverride {

	public enum AutoScaleMode {
		None,
		FitWidth,
		FitHeight,
	}

	public AutoScaleMode autoScaleMode = AutoScaleMode.FitHeight;
}

public class tk2dCameraAnchor : MonoBehaviour {

	[SerializeField]
	Vector2 anchorOffsetPixels;
	[SerializeField]
	Camera anchorCamera;

	public Vector2 AnchorOffsetPixels {
		get { return anchorOffsetPixels; }
		set { anchorOffsetPixels = value; }
	}

	public Camera AnchorCamera {
		get { return anchorCamera; }
		set { anchorCamera = value; }
	}
}
