/*
 * When a touch starts on a picked object, destroys that object and spawns a copy of the enemy
 * prefab along the top screen edge. The handler receives touches only while the component is
 * enabled.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    public GameObject enemy;
  
    // -------------------------------------------
    void OnEnable()
    {
		EasyTouch.On_TouchStart += On_TouchStart;
    }

    // -------------------------------------------
    void OnDisable()
    {
		EasyTouch.On_TouchStart -= On_TouchStart;
    }


    // -------------------------------------------
    // Event handler on TouchStart Event
    void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject != null)
        {
            Destroy(gesture.pickObject);
            CreateMonster();
        }
        

    }

    // -------------------------------------------
    void CreateMonster()
    {
		
        if (enemy != null)
        {
            // Screen x is a random integer from 0 up to, but not including, the screen width. A
            // depth of twice the near clip distance places the spawn just in front of the main
            // camera.
            Instantiate(enemy, Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0, Screen.width), Screen.height, Camera.main.nearClipPlane * 2)), Quaternion.identity);
        }
        
    }

}
