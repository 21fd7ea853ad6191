/*
 * Makes objects tagged "fingers" follow touches, so they can push physics bodies. Start collects
 * those objects and can make their sprites fully transparent. EasyTouch start and down events
 * convert the screen position to a world point and move the object whose list index equals the
 * finger index, while touch-up moves it to a fixed point away from play. Only finger indices 0 and
 * 1 are ever placed. ignoreTouch, or debugEditorMode while running in the editor, stops all
 * placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPTouchPhysics : MonoBehaviour {

	public bool isFingerPhysicsEnabled = false;
    Vector2 sizeScreenRes;
	public bool debugEditorMode = false;
	public bool invisibleMode = false;
	public bool ignoreTouch = false;
	public List<Transform> transformTouchPhysics = new List<Transform>();
	List<Rigidbody2D> rigidBodies = new List<Rigidbody2D>();
	// Use this for initialization
	void Start () {

        
        sizeScreenRes = new Vector2(tk2dCamera.Instance.ScreenExtents.width, tk2dCamera.Instance.ScreenExtents.height);

		// Found objects are appended after any entries assigned in the inspector, and a finger
		// index selects an entry by this list order.
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("fingers"))
		{
			transformTouchPhysics.Add(go.transform);
			
			tk2dSprite spr = go.GetComponent<tk2dSprite>();
			// Only alpha is cleared, so the fingers stay active and keep colliding while
			// invisible.
			if(spr != null && invisibleMode)
			{
				Color temp = spr.color;
				temp.a = 0;
				spr.color = temp;
			}
				
		}
		
	}

	void OnEnable()
	{
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
        EasyTouch.On_TouchDown += HandleOn_TouchDown;
		EasyTouch.On_TouchUp += HandleOn_TouchUp;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= HandleOn_TouchStart;
		EasyTouch.On_TouchDown -= HandleOn_TouchDown;
		EasyTouch.On_TouchUp -= HandleOn_TouchUp;
	}
	// Update is called once per frame
	void Update () {

		
	}

    void HandleOn_TouchStart(Gesture gesture)
    {
        if (ignoreTouch)
        {
            return;
        }

        Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, 0);
    
        touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos);

        SetFingerPhysicsAtPosition(touchPos, gesture.fingerIndex);
    }

    void HandleOn_TouchDown(Gesture gesture)
    {

        if (ignoreTouch)
        {
            return;
        }

        Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, 0);
    
        touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos);

        SetFingerPhysicsAtPosition(touchPos, gesture.fingerIndex);
    }

    void HandleOn_TouchUp(Gesture gesture)
    {
        if (ignoreTouch)
        {
            return;
        }

        // This point skips world conversion and is only centered and flattened; with 1024x768
        // extents it ends at (-503, -375, 0).
        SetFingerPhysicsAtPosition(new Vector3(9, 9, 99), gesture.fingerIndex);
    }

    void SetFingerPhysicsAtPosition(Vector3 pixelPos, int index)
    {
		if(debugEditorMode && Application.isEditor)
			return;
		
		// Fingers beyond the second are ignored, and the list must already hold an entry at index,
		// or the List indexer throws ArgumentOutOfRangeException.
		if(index > 1)
			return;
		
		// z is forced to 0 so the finger stays in the 2D physics plane whatever was passed in.
		pixelPos.z = 0;
        pixelPos.x -= sizeScreenRes.x/2;
        pixelPos.y -= sizeScreenRes.y/2;
		
		transformTouchPhysics[index].position = pixelPos;
		
    }
	
	/// <summary>
	/// Because of the index check, only the first two entries are moved, each to (999 - width/2,
	/// 999 - height/2, 0).
	/// </summary>
	void HideAllFingerPhysics()
	{
		for(int i=0; i< transformTouchPhysics.Count; i++)
		{
			SetFingerPhysicsAtPosition(new Vector3(999,999,999), i);
		}
	}
}
