/*
 * Gives a tile an intro animation with HOTween, one of three kinds chosen by animationType. Setup
 * in Start puts the tile in its starting state and remembers what to return to: shifted by a
 * fraction of the screen size, shrunk to sizeVector, or fully transparent. Play later tweens it
 * back over 0.6 s and depends on the values Setup stored.
 */
using UnityEngine;
using Holoville.HOTween;

public class FPTileAnimationHelper : MonoBehaviour {

	public enum FPTileAnimationType {
		move,
		scale,
		opacity
	}

	private Vector2 sizeScreenRes;
	private tk2dSprite sprite;
	public Vector3 moveVector = new Vector3(0, 0, 0);
	public Vector3 sizeVector = new Vector3(1, 1, 1);

	private Vector3 originalScale = new Vector3(1, 1, 1);
	private float duration = 0.6f;
	public FPTileAnimationType animationType = FPTileAnimationType.scale;
	private Color originalColor = Color.white;

	// Use this for initialization
	void Start () {
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Setup()
	{
		if (animationType == FPTileAnimationType.move) {
			SetupMove ();
		} else if (animationType == FPTileAnimationType.scale) {
			SetupScale ();
		} else if (animationType == FPTileAnimationType.opacity) {
			SetupOpacity ();
		}
	}

	public void Play()
	{
		if (animationType == FPTileAnimationType.move) {
			PlayMove ();
		} else if (animationType == FPTileAnimationType.scale) {
			PlayScale ();
		} else if (animationType == FPTileAnimationType.opacity) {
			PlayOpacity ();
		}
	}

	private void SetupOpacity()
	{
		sprite = GetComponent<tk2dSprite>();
		// Without a sprite, setup stops and sprite stays null.
		if (sprite == null) return;
		originalColor = sprite.color;
		Color color = sprite.color;
		color.a = 0;
		sprite.color = color;
	}

	private void PlayOpacity()
	{
		HOTween.To(sprite, duration, "color", originalColor);
		// Color is a struct, so the tween target was copied; the sprite is then forced to alpha 0
		// so the tween starts transparent.
		originalColor.a = 0;
		sprite.color = originalColor;
	}

	private void SetupScale()
	{
		var vector = transform.localScale;
		// Only x and y are replaced; z keeps its value.
		originalScale = vector;
		vector.x = sizeVector.x;
		vector.y = sizeVector.y;
		transform.localScale = vector;
	}

	private void PlayScale()
	{
		var vector = transform.localScale;
		vector.x = originalScale.x;
		vector.y = originalScale.y;
		HOTween.To(transform, duration, "localScale", vector);		
	}

	private void SetupMove()
	{
		sizeScreenRes.x = tk2dCamera.Instance.ScreenExtents.width;
		sizeScreenRes.y = tk2dCamera.Instance.ScreenExtents.height;
		var vector = transform.position;
		// Example: screen width 1024 and moveVector.x 1 start the tile 1024 to the right.
		vector.x += sizeScreenRes.x * moveVector.x;
		vector.y += sizeScreenRes.y * moveVector.y;
		transform.position = vector;
	}

	private void PlayMove()
	{
		Debug.Log("Play Move");
		var vector = transform.position;
		// Reverses SetupMove's shift, measured from the position at the time Play is called.
		vector.x -= sizeScreenRes.x * moveVector.x;
		vector.y -= sizeScreenRes.y * moveVector.y;
		
		HOTween.To(transform, duration, "position", vector);
	}
}
