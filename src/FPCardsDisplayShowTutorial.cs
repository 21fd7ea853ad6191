/*
 * Button handler that loads the tutorial start scene through the scene manager.
 */
using UnityEngine;

public class FPCardsDisplayShowTutorial : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
	}
	
	public void ShowTutorial()
	{
		FPSceneManager.TransitionToLevel("LevelTutorialStart");
	}
}
