/*
 * Slides a row of cards sideways on one-finger swipes and opens on a card chosen by the scene
 * parameter. Update waits for the last card to be ready, then jumps to card 1 for "Card1", card 2
 * for "Card2", or card 0 otherwise. EasyTouch swipe events are subscribed in OnEnable and removed
 * on disable or destroy. Each move tweens this transform to x = index * -8, hides the old card and
 * shows the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class FPCardsDisplayTouchControl : MonoBehaviour {

	public List<FPCardDisplay> displayCards = new List<FPCardDisplay>();
	public int currentCardIndex;
	
	private string levelParam = string.Empty;
	private bool isReady;
	
	Vector3 deltaPosition;
	
	private bool hasParamToShowEnterCode;
	
	/// <summary>
	/// Set once a gesture has moved a card, so the many swipe events of one gesture step only one
	/// card; cleared at gesture start and end.
	/// </summary>
	private bool didSwipe;

	// Use this for initialization
	private void Start () {
		levelParam = FPSceneManager.GetParamForLevel(Application.loadedLevelName);
	}
	
	private void Update () {
	
		if (!isReady && displayCards[(displayCards.Count - 1)].isReady)
		{
			if (levelParam.Equals("Card1"))
			{
				SwipeToIndex(1);
								
			} else if (levelParam.Equals("Card2"))
			{
				SwipeToIndex(2);
			}
			
			else {
				SwipeToIndex(0);
			}
			
			isReady = true;
		}
	}
	
	private void OnEnable()
	{
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	private void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	private void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	private void On_SwipeStart( Gesture gesture){
		
		// Only the first finger drives swiping.
		if (gesture.fingerIndex > 0) return;
		didSwipe = false;
	}
	
	private void On_Swipe( Gesture gesture)
	{
		if (gesture.fingerIndex > 0) return;
		
		if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Left)
		{
			didSwipe = true;
			SwipePack(false);
		} else if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Right)
		{
			didSwipe = true;
			SwipePack(true);
		}
	}
	private void On_SwipeEnd( Gesture gesture){
		
		if (gesture.fingerIndex > 0) return;
		
		// A gesture whose direction is only known at its end still moves once here, unless
		// On_Swipe already moved.
		if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Left)
		{
			didSwipe = true;
			SwipePack(false);
		} else if (!didSwipe && gesture.swipe == EasyTouch.SwipeType.Right)
		{
			didSwipe = true;
			SwipePack(true);
		}
		
		didSwipe = false;
		
	}
	
	private void SwipePack(bool isLeft = false)
	{
		
		
		// The default target is the next card, so a left swipe (isLeft false) advances and a right
		// swipe goes back. Either end returns without moving; for example, at index 0 a right
		// swipe does nothing.
		int targetIndex = (currentCardIndex + 1);
		if (isLeft)
		{
			if (currentCardIndex == 0) return;
			
			targetIndex = (currentCardIndex - 1);
		} else
		{
			if (currentCardIndex == (displayCards.Count - 1)) return;
		}
		
		if (targetIndex < 0)
		{
			targetIndex = 0;
		} else if (targetIndex > (displayCards.Count - 1))
		{
			targetIndex = (displayCards.Count - 1);
		}
		
		HOTween.To(this.transform, 0.6f, new TweenParms().Prop("localPosition", (new Vector3((targetIndex*-8), transform.localPosition.y, transform.localPosition.z))));

		
		if (currentCardIndex >= 0 && currentCardIndex < displayCards.Count)
		{
			displayCards[currentCardIndex].Hide();
		}
		
		if (targetIndex >= 0 && targetIndex < displayCards.Count)
		{
			displayCards[targetIndex].Show();
		}
		
		currentCardIndex = targetIndex;
		
		
	}
	
	private void SwipeToIndex(int targetIndex)
	{
		// The tween lasts 0.6 seconds per card crossed, so going from card 0 to card 2 takes 1.2
		// seconds.
		int indexRange = (targetIndex - currentCardIndex);
		if (indexRange < 0) indexRange *= -1;
		
		HOTween.To(this.transform, (0.6f * indexRange), new TweenParms().Prop("localPosition", (new Vector3((targetIndex*-8), transform.localPosition.y, transform.localPosition.z))));

		
		if (currentCardIndex >= 0 && currentCardIndex < displayCards.Count)
		{
			displayCards[currentCardIndex].Hide();
		}
		
		if (targetIndex >= 0 && targetIndex < displayCards.Count)
		{
			displayCards[targetIndex].Show();
		}
		
		currentCardIndex = targetIndex;
	}
}
