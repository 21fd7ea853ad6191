/*
 * Draws a debug menu of fixed-position buttons, each of which loads one scene by name when
 * clicked. Every OnGUI pass redraws all the buttons and checks them in turn. A click ends in
 * Application.LoadLevel, which replaces the current scene, so nothing set up here carries over.
 * Each target scene must be in the build settings for its name to load.
 */
using System.Runtime;

using UnityEngine;

public class FPDebugMenu : MonoBehaviour {
		// Use this for initialization
		void Start () {
		}

		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Unity may call OnGUI several times per frame, once per GUI event, and GUI.Button returns
		/// true only on the event where a press is released inside its rectangle, so each click
		/// loads a scene once rather than on every call.
		/// </summary>
		void OnGUI() {
				// Rect takes screen pixels from the top-left as x, y, width and height, and every
				// button here is 100 wide and 30 tall; this one covers x 10 to 110 and y 70 to
				// 100.
				if(GUI.Button(new Rect(10, 70, 100, 30), "Level01")) {
						Application.LoadLevel("Level01");
				}

				

				if(GUI.Button(new Rect(10, 120, 100, 30), "Level02")) {
						Application.LoadLevel("Level02");	
				}

				

				if(GUI.Button(new Rect(10, 170, 100, 30), "Level03")) {
						Application.LoadLevel("Level03");		
				}

				

				if(GUI.Button(new Rect(10, 210, 100, 30), "Level04")) {
						Application.LoadLevel("Level04");		
				}

				

				if(GUI.Button(new Rect(10, 260, 100, 30), "Level05")) {
						Application.LoadLevel("Level05");	
				}

				

				if(GUI.Button(new Rect(10, 320, 100, 30), "Level06")) {
						Application.LoadLevel("Level06");	
				}

				

				// The column at x 140 runs bottom to top, from Level07 at y 320 up to Level20 at y
				// 70, so the order on screen differs from the order in code.
				if(GUI.Button(new Rect(140, 320, 100, 30), "Level07")) {
						Application.LoadLevel("Level07");		
				}

				

				if(GUI.Button(new Rect(140, 260, 100, 30), "Level08")) {
						Application.LoadLevel("Level08");		
				}

				

				if(GUI.Button(new Rect(140, 210, 100, 30), "Level09")) {
						Application.LoadLevel("Level09");	
				}

				

				// Labels and scene names come from the string literals, not from a running count,
				// so a new entry needs its own label, scene name and free rectangle.
				if(GUI.Button(new Rect(140, 170, 100, 30), "Level16")) {
						Application.LoadLevel("Level16");		
				}

				

				if(GUI.Button(new Rect(140, 120, 100, 30), "Level19")) {
						Application.LoadLevel("Level19");		
				}

				
				if(GUI.Button(new Rect(140, 70, 100, 30), "Level20")) {
						Application.LoadLevel("Level20");		
				}

				if(GUI.Button(new Rect(300, 70, 100, 30), "Level21")) {
						Application.LoadLevel("Level21");	
				}

				if(GUI.Button(new Rect(300, 120, 100, 30), "Level22")) {
						Application.LoadLevel("Level22");	
				}

				if(GUI.Button(new Rect(300, 170, 100, 30), "Level23")) {
						Application.LoadLevel("Level23");	
				}

				if(GUI.Button(new Rect(300, 220, 100, 30), "Level24")) {
						Application.LoadLevel("Level24");	
				}

				if(GUI.Button(new Rect(300, 270, 100, 30), "Level25")) {
						Application.LoadLevel("Level25");	
				}
				if(GUI.Button(new Rect(300, 320, 100, 30), "Level26")) {
						Application.LoadLevel("Level26");	
				}
				if(GUI.Button(new Rect(440, 270, 100, 30), "Level27")) {
						Application.LoadLevel("Level27");	
				}
				if(GUI.Button(new Rect(440, 220, 100, 30), "Level28")) {
						Application.LoadLevel("Level28");	
				}
				if(GUI.Button(new Rect(440, 170, 100, 30), "Level29")) {
						Application.LoadLevel("Level29");	
				}
				if(GUI.Button(new Rect(440, 120, 100, 30), "Level30")) {
						Application.LoadLevel("Level30");	
				}
				if(GUI.Button(new Rect(440, 70, 100, 30), "Level31")) {
						Application.LoadLevel("Level31");	
				}
				if(GUI.Button(new Rect(580, 70, 100, 30), "Level32")) {
						Application.LoadLevel("Level32");	
				}
				if(GUI.Button(new Rect(580, 120, 100, 30), "Level33")) {
						Application.LoadLevel("Level33");	
				}
				if(GUI.Button(new Rect(580, 170, 100, 30), "Level34")) {
						Application.LoadLevel("Level34");	
				}
				if(GUI.Button(new Rect(580, 220, 100, 30), "Level35")) {
						Application.LoadLevel("Level35");	
				}
				if(GUI.Button(new Rect(580, 270, 100, 30), "Level36")) {
						Application.LoadLevel("Level36");	
				}
				// From Level41 on, the x 720 column carries on below its first buttons, from y 320
				// to 570 in steps of 50, so the window must be at least 600 pixels tall to show
				// Level46 whole.
				if(GUI.Button(new Rect(720, 270, 100, 30), "Level37")) {
						Application.LoadLevel("Level37");	
				}
				if(GUI.Button(new Rect(720, 220, 100, 30), "Level38")) {
						Application.LoadLevel("Level38");	
				}
				if(GUI.Button(new Rect(720, 170, 100, 30), "Level39")) {
						Application.LoadLevel("Level39");	
				}
				if(GUI.Button(new Rect(720, 120, 100, 30), "Level40")) {
						Application.LoadLevel("Level40");	
				}
				if(GUI.Button(new Rect(720, 320, 100, 30), "Level41")) {
						Application.LoadLevel("Level41");	
				}
				if(GUI.Button(new Rect(720, 370, 100, 30), "Level42")) {
						Application.LoadLevel("Level42");	
				}
				if(GUI.Button(new Rect(720, 420, 100, 30), "Level43")) {
						Application.LoadLevel("Level43");	
				}
				if(GUI.Button(new Rect(720, 470, 100, 30), "Level44")) {
						Application.LoadLevel("Level44");	
				}
				if(GUI.Button(new Rect(720, 520, 100, 30), "Level45")) {
						Application.LoadLevel("Level45");	
				}
				if(GUI.Button(new Rect(720, 570, 100, 30), "Level46")) {
						Application.LoadLevel("Level46");	
				}
				// The last column at x 860 ends at x 960, the right edge of the menu; on a
				// narrower screen these buttons are cut off and cannot be clicked.
				if(GUI.Button(new Rect(860, 320, 100, 30), "Level47")) {
						Application.LoadLevel("Level47");	
				}
				if(GUI.Button(new Rect(860, 370, 100, 30), "Level48")) {
						Application.LoadLevel("Level48");	
				}
				if(GUI.Button(new Rect(860, 420, 100, 30), "Level49")) {
						Application.LoadLevel("Level49");	
				}
				if(GUI.Button(new Rect(860, 470, 100, 30), "Level50")) {
						Application.LoadLevel("Level50");	
				}
		}
}
