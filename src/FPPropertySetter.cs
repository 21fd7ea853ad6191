/*
 * When _spriteSetTransparent is set, Start records the attached tk2d sprite's color in
 * originalColor and then sets the sprite's alpha to zero, keeping its RGB.
 */
using UnityEngine;

public class FPPropertySetter : MonoBehaviour {
	
	public bool _spriteSetTransparent = false;

	public Color originalColor = new Color(0f,0f,0f,0f);
	
	void Start () {
		if (_spriteSetTransparent) {
			SpriteSetTransparent();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void SpriteSetTransparent(){
		tk2dBaseSprite image = GetComponent<tk2dBaseSprite>();
		if (image != null) {
			// The untouched color is kept so other code can restore it. Objects without a
			// tk2dBaseSprite are left alone.
			originalColor = image.color;
			Color newColor = originalColor;
			newColor.a = 0;
			image.color = newColor;
		}
	}
}
