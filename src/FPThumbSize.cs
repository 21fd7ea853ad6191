using UnityEngine;

public class FPThumbSize : MonoBehaviour {

	tk2dSprite sprite;
	/// <summary>
	/// This is a serialized field, so Inspector values override this default.
	/// </summary>
	public float sizeInMeter = 2f;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
