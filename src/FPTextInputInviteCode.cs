using UnityEngine;

public class FPTextInputInviteCode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Receives the changed tk2dUITextInput; the input is not read here.
	/// </summary>
	public void OnTextInputChange(tk2dUITextInput textInput) 
	{

	}
}
