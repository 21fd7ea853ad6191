/*
 * Loads the StartMenu scene whenever any EasyButton raises its button-up event, because the
 * handler ignores the button name.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

    // -------------------------------------------
    void OnEnable()
    {
        EasyButton.On_ButtonUp += On_ButtonUp;
    }

    // -------------------------------------------
    void OnDisable()
    {
        EasyButton.On_ButtonUp -= On_ButtonUp;
    }

    // -------------------------------------------
    void OnDestroy()
    {
        // Unsubscribes on destroy as well as on disable; removing a handler that is not attached
        // has no effect.
        EasyButton.On_ButtonUp -= On_ButtonUp;
    }


    // -------------------------------------------
    void On_ButtonUp(string buttonName)
    {
        Application.LoadLevel("StartMenu");
    }

}
