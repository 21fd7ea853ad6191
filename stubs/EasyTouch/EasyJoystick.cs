// Stand-in for EasyTouch's joystick: keeps the axis it is given by On_Manual.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {

	public bool visible = true;

	Vector2 joystickAxis;

	public Vector2 JoystickAxis {
		get { return joystickAxis; }
	}

	public void On_Manual (Vector2 movement) {
		joystickAxis = movement;
	}
}
