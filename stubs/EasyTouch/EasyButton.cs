// Stand-in for EasyTouch's on-screen button: raises On_ButtonUp when the pointer is released over its screen rectangle.
using UnityEngine;

public class EasyButton : MonoBehaviour {

	public delegate void ButtonUpHandler (string buttonName);

	public static event ButtonUpHandler On_ButtonUp;

	public string buttonName;
	/// <summary>
	/// Screen pixels, y from the bottom as the pointer reads.
	/// </summary>
	public Rect rect;

	void Update () {
		if (Input.GetMouseButtonUp(0) && rect.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y))) {
			if (On_ButtonUp != null) {
				On_ButtonUp(buttonName);
			}
		}
	}
}
