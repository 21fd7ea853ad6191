using UnityEngine;

public class FPBallCheckIdle : MonoBehaviour {

    public bool isInsideGoal;
    public bool isNotMovingMuch;
    public bool isTouchingGoal;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// A ball counts as settled when inside a goal, when it is slow while touching a goal, or when
    /// physics has put it to sleep.
    /// </summary>
    public bool IsInGoalOrNotMoving() {
        if(isInsideGoal)
            return true;

        if(isNotMovingMuch && isTouchingGoal)
            return true;

        return GetComponent<Rigidbody2D>().IsSleeping();
    }
}
