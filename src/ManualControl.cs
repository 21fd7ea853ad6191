/*
 * On the Windows player only, hides the assigned EasyJoystick each frame and drives it from the
 * Horizontal and Vertical input axes.
 */
using UnityEngine;

public class ManualControl : MonoBehaviour
{
    public EasyJoystick Joystick;

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer && Joystick != null)
        {
            Joystick.visible = false;
            Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
        }
    }
}
