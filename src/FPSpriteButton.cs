/*
 * Turns a tk2d sprite into a pressable button driven by EasyTouch events. A simple tap inside the
 * circle collider grows the sprite, or the childSprites transform when useAltMethod is set, to 1.2
 * times its size with HOTween and marks the press as inside. The next first-finger release shrinks
 * it back, and a release inside also plays a click and then sends messageString to messageTarget.
 * buttonTouchedDownInside links the tap to the release, while timeStart and timeShrinkStart space
 * the tweens so a grow and a shrink do not overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;



//this class can only be used when EasyTouch is on
public class FPSpriteButton : MonoBehaviour {
	
	
	CircleCollider2D circleCollider2d;
	Vector2 sizeScreenRes;	
	/// <summary>
	/// An x of 999 marks the scale as not yet captured, so it is recorded from the sprite only on
	/// the first press and repeated presses cannot grow from an already enlarged size.
	/// </summary>
	Vector3 originalScale = new Vector3(999, -1, -1);	//to play safe, avoid scale out of control while spamming on touch
	Vector3 originalChildScale =  new Vector3(999, 1, 1);
	tk2dSprite sprite;
	tk2dSprite spriteChild;
	float animationDuration = 0.04f;
	public GameObject messageTarget;
	public string messageString;
	public string messageParam;
	public bool useAltMethod = false;
	public Transform childSprites;
	public bool sendSelf = false;
	public bool targetIsScript = false;
	bool buttonTouchedDownInside = false;
	float timeStart = 0;
	float timeShrinkStart=0;
	AudioClip clickClip;
	
	// Use this for initialization
	void Start () {
		
		// Half of these extents is subtracted from each converted touch point to move it into the
		// collider's coordinates; with a width of 1024, a point at x 512 becomes 0.
		sizeScreenRes = new Vector2(tk2dCamera.Instance.ScreenExtents.width, tk2dCamera.Instance.ScreenExtents.height);
		
		circleCollider2d = GetComponent<CircleCollider2D>();
		sprite = GetComponent<tk2dSprite>();
		// The second tk2dSprite found is taken as the child sprite; with only one match
		// spriteChild stays null and the child tweens are skipped.
		if(GetComponentsInChildren<tk2dSprite>().Length > 1)
			spriteChild = GetComponentsInChildren<tk2dSprite>()[1];
		// When set, this replaces any inspector-assigned target with the object tagged "Scripts".
		if(targetIsScript)
			messageTarget = GameObject.FindGameObjectWithTag("Scripts");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

	void OnEnable()
	{
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
        EasyTouch.On_TouchDown += HandleOn_TouchDown;
		EasyTouch.On_TouchUp += HandleOn_TouchUp;
		EasyTouch.On_SimpleTap  += HandleOn_SimpleTap;
		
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
		EasyTouch.On_SimpleTap  -= HandleOn_SimpleTap;
	}
	
	void HandleOn_TouchStart(Gesture gesture)
	{
		
		// Only the first finger is handled.
		if (gesture.fingerIndex > 0) {
			return;
		}
		
		Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, transform.position.z);
		touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos); 
		touchPos.x -= sizeScreenRes.x/2;
		touchPos.y -= sizeScreenRes.y/2;
		
	}
	
	void HandleOn_SimpleTap(Gesture gesture)
	{
		Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, transform.position.z);
		touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos); 
		touchPos.x -= sizeScreenRes.x/2;
		touchPos.y -= sizeScreenRes.y/2;
		
		// The press animation starts from a simple tap, not from touch start, and only when the
		// centered point lies inside the collider.
		if(circleCollider2d.OverlapPoint( new Vector2(touchPos.x, touchPos.y) ))
		{	
			StartCoroutine(OnButtonTouchStart());
			buttonTouchedDownInside = true;
		}
	}

	void HandleOn_TouchDown(Gesture gesture)
	{
		if (gesture.fingerIndex > 0) {
			return;
		}
		Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, 0);
		touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos); 
		touchPos.x -= sizeScreenRes.x/2;
		touchPos.y -= sizeScreenRes.y/2;
		
		
	}
	
	void HandleOn_TouchUp(Gesture gesture)
	{
		if (gesture.fingerIndex > 0) {
			return;
		}
		
		Vector3 touchPos = new Vector3(gesture.position.x, gesture.position.y, 0);
		touchPos = FPCommonUtil.ScreenPixelToWorldPoint(touchPos); 
		touchPos.x -= sizeScreenRes.x/2;
		touchPos.y -= sizeScreenRes.y/2;
		
		//if the touch is released inside the sprite bound
		if(circleCollider2d.OverlapPoint( new Vector2(touchPos.x, touchPos.y) ))
		{	
			//only send up event if the button is pressed inside
			if(buttonTouchedDownInside)
				StartCoroutine(OnButtonTouchUpInside());
		}
		// if the touch is released outside the sprite bound
		else
		{				
			if(buttonTouchedDownInside)
				StartCoroutine(OnButtonTouchUpOutside());
		}
		
		// The flag is cleared on every first-finger release, so a later release without a new
		// inside tap neither shrinks the button nor sends anything.
		buttonTouchedDownInside = false;
		
	}
				
	IEnumerator OnButtonTouchStart()
	{
		
		// timeShrinkStart stays zero until the first release. After that, wait for the shrink to
		// finish plus 0.05 s: a release 0.02 s ago with 0.04 s tweens waits 0.07 s.
		if(timeShrinkStart != 0)
		{
			float deltaTime = Time.realtimeSinceStartup - timeShrinkStart;
			yield return new WaitForSeconds( animationDuration - deltaTime + 0.05f);
		}
		timeStart = Time.realtimeSinceStartup;
		if(useAltMethod)
		{
			if(originalScale.x == 999)
				originalScale = new Vector3(childSprites.localScale.x, childSprites.localScale.y, childSprites.localScale.z);
			// Only x and y grow, so a scale of (1, 1, 1) tweens to (1.2, 1.2, 1) and the current z
			// is kept.
			HOTween.To(childSprites, animationDuration, "localScale", new Vector3(originalScale.x*1.2f, originalScale.y*1.2f, childSprites.localScale.z));
			yield return null;
		}
		else
		{		
			if(originalScale.x == 999)
				originalScale = sprite.scale;
			// Here all three axes are multiplied, z included.
			Vector3 newScale = originalScale * 1.2f;


			HOTween.To(sprite, animationDuration, "scale", newScale);
			if(spriteChild != null)
			{
				if(originalChildScale.x == 999)
					originalChildScale = spriteChild.scale;
				Vector3 tempScale =  originalChildScale * 1.2f;
				HOTween.To(spriteChild, animationDuration, "scale", tempScale);
			}
			
		}
	}

	void OnButtonTouchInside () {
		
	}

	void OnButtonTouchOutside () {

	}

	IEnumerator OnButtonTouchUpInside () {
		
		// The shrink waits for the grow tween to end plus 0.05 s; a release 0.01 s after the press
		// waits 0.04 - 0.01 + 0.05 = 0.08 s.
		float deltaTime = Time.realtimeSinceStartup - timeStart;

		if(messageTarget != null && messageString != null)
		{
			PlayClick();
		}
		
		yield return new WaitForSeconds( animationDuration - deltaTime + 0.05f);
		// OnButtonTouchStart reads this time to delay the next grow until this shrink has
		// finished.
		timeShrinkStart = Time.realtimeSinceStartup;
		if(useAltMethod)
		{
			HOTween.To(childSprites, animationDuration, "localScale", new Vector3(originalScale.x, originalScale.y, childSprites.localScale.z));
		}
		else
		{
			HOTween.To(sprite, animationDuration, "scale", originalScale);
			if(spriteChild != null)
			{
				HOTween.To(spriteChild, animationDuration, "scale", originalChildScale);
			}
		}

		// The message goes out only after the shrink tween has had its full duration.
		yield return new WaitForSeconds( animationDuration);

		if(messageTarget != null && messageString != null)
		{
			// Without a parameter the method is called with no argument; otherwise sendSelf
			// decides whether this GameObject or the parameter string is passed.
			if(messageParam == null)
			{
				messageTarget.SendMessage(messageString);
			}
			else
			{

				if(sendSelf)
					messageTarget.SendMessage(messageString, this.gameObject);
				else
					messageTarget.SendMessage(messageString, messageParam);
			}
		}
	}

	
	
	/// <summary>
	/// Restores the size like a release inside, but with no sound and no message, and without
	/// setting timeShrinkStart.
	/// </summary>
	IEnumerator OnButtonTouchUpOutside () {
		

		float deltaTime = Time.realtimeSinceStartup - timeStart;
		yield return new WaitForSeconds( animationDuration - deltaTime + 0.05f);
		if(useAltMethod)
		{
			HOTween.To(childSprites, animationDuration, "localScale", new Vector3(originalScale.x, originalScale.y, childSprites.localScale.z));
			yield return null;
		}
		else
		{
			HOTween.To(sprite, animationDuration, "scale", originalScale);
			if(spriteChild != null)
			{
				HOTween.To(spriteChild, animationDuration, "scale", originalChildScale);
			}
			
		}			
		
	}

	void PlayClick(){

		// The clip is loaded from the "click" group once and reused afterwards.
		if(clickClip == null)
			clickClip = SoundManager.LoadFromGroup("click");
		
		SoundManager.PlaySFX(clickClip);
	}
}
