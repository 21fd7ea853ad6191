/*
 * Lets an animation drive scale and opacity as two plain floats. Each frame they are copied into
 * the transform's x/y scale and into the alpha of the goal sprite or, when no sprite is set, the
 * text mesh.
 */
using UnityEngine;

public class FPGoalAnimationHelper : MonoBehaviour {

	[HideInInspector]
	public tk2dSprite goalSprite;
	[HideInInspector]
	public tk2dTextMesh textMesh;
	public float scale = 1;
	public float opacity = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		var vector = transform.localScale;

		// Writes only on change, leaving z untouched.
		if (vector.x != scale || vector.y != scale) {
			vector.x = scale;
			vector.y = scale;
			transform.localScale = vector;
		}


		if (goalSprite != null) {
			var color = goalSprite.color;
			color.a = opacity;
			goalSprite.color = color;
		}
		else if (textMesh != null) {
			var color = textMesh.color;
			color.a = opacity;
			textMesh.color = color;
		}

	}
}
