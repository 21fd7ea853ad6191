/*
 * Copies animatable fields onto four spawner sprites every frame. opactiyArrow sets the alpha of
 * the arrow and its fill, and opacityCircle the alpha of the circle and its fill. arrowOffsetX
 * sets the local x of both arrow sprites.
 */
using UnityEngine;

public class FPSpawnerAnimationHelper : MonoBehaviour {

	public tk2dSprite spriteArrow;
	public tk2dSprite spriteArrowFill;
	public tk2dSprite spriteCircle;
	public tk2dSprite spriteCircleFill;
	[HideInInspector]
	public float arrowOffsetX;

	public float opacityCircle = 1;
	public float opactiyArrow = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        var color = spriteArrow.color;
        color.a = opactiyArrow;
        spriteArrow.color = color;

        color = spriteArrowFill.color;
        color.a = opactiyArrow;
        spriteArrowFill.color = color;

        color = spriteCircle.color;
        color.a = opacityCircle;
        spriteCircle.color = color;

        color = spriteCircleFill.color;
        color.a = opacityCircle;
        spriteCircleFill.color = color;


		// The fill takes the arrow's whole local position, so both stay aligned in y and z as
		// well.
		var vector = spriteArrow.transform.localPosition;
		vector.x = arrowOffsetX;
		spriteArrow.transform.localPosition = vector;
		spriteArrowFill.transform.localPosition = vector;
	}
}
