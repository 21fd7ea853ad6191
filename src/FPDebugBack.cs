using System.Runtime;

using UnityEngine;

public class FPDebugBack : MonoBehaviour {
		// Use this for initialization
		void Start () {
		}

		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Drawn in every scene that includes this component, at the same spot as the first menu
		/// button.
		/// </summary>
		void OnGUI() {
				if(GUI.Button(new Rect(10, 70, 50, 30), "Back")) {
						// Scene must be named exactly this and be in the build settings, or the
						// load fails.
						Application.LoadLevel("DebugLevelSelect");
				}
		}
}
