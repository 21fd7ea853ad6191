using System.Runtime;

using UnityEngine;

public class FPFollowPositionTarget : MonoBehaviour {
	public Transform target;
	
		// Use this for initialization
		void Start () {
		}

		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Runs after every Update, so the target's final position this frame is copied; throws if
		/// target is unset.
		/// </summary>
		void LateUpdate () {
			transform.position = target.position;
		}
}
