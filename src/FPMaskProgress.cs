using UnityEngine;

public class FPMaskProgress : MonoBehaviour {
	public Vector3 startLocalPos = new Vector3(0f, 0f, 0f);
	public Vector3 endLocalPos = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Not read; progress is applied directly by SetProgress.
	/// </summary>
	private float currentPercent = 100;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// called from other scripts to interpolate mask position
	public void SetProgress(float percent) {
		// percent is a 0 to 1 fraction, not 0 to 100: 0.5 places the mask halfway between start
		// and end. Values outside 0 to 1 overshoot.
		Vector3 target = new Vector3(
			startLocalPos.x + (endLocalPos.x - startLocalPos.x)*percent,
			startLocalPos.y + (endLocalPos.y - startLocalPos.y)*percent,
			startLocalPos.z + (endLocalPos.z - startLocalPos.z)*percent);

		this.transform.localPosition = target;
	}
}
