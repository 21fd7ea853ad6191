/*
 * Base for menu cards whose buttons are physics bodies. Awake caches each button's Rigidbody2D in
 * list order. Show makes the bodies non-kinematic so physics moves them; Hide pushes them upward.
 * Subclasses override these and call the base versions.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPCardDisplay : MonoBehaviour {
	
	/// <summary>
	/// Turns true on the first Update after the card is enabled.
	/// </summary>
	public bool isReady = false;
	public List<Transform> buttons = new List<Transform>();
	public List<Rigidbody2D> buttonBodies = new List<Rigidbody2D>();
	
	
	// Use this for initialization
	public virtual void Awake()
	{
	    GetButtonBodies();
	}
	
	// Update is called once per frame
	public virtual void Update () {
        if(!isReady) {
            isReady = true;
        }
	}
	
	void GetButtonBodies()
	{
		for (var i=0; i < buttons.Count; i++) {
			Rigidbody2D body = buttons[i].GetComponent<Rigidbody2D>();
			// The list is appended to and never cleared, so one call keeps exactly one entry per
			// button, in the same order.
			buttonBodies.Add(body);
		}
    }
	
	public virtual void Show()
	{
		Debug.Log("Show");
		for(int i=0; i < buttonBodies.Count; i++)
		{	
			buttonBodies[i].isKinematic = false;
		}
		Debug.Log("Show 2");
	}
	
	public virtual void Hide()
	{
		Debug.Log("Hide");
		for(int i=0; i < buttonBodies.Count; i++)
		{	
			// Unity applies no force to kinematic bodies, so Hide only moves buttons after Show
			// has released them.
			buttonBodies[i].AddForce(new Vector2(0, 1800));
		}
	}
}
