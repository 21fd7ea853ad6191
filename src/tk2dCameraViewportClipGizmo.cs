/*
 * Draws editor gizmos around an attached tk2dCamera: a box in the chosen color sized from
 * tk2dCamera.Instance's screen extents, and a fixed-size red box.
 */
using UnityEngine;

[AddComponentMenu("M8/tk2D/CameraViewportClipGizmo")]
public class tk2dCameraViewportClipGizmo : MonoBehaviour {
	public Color color = Color.white;
	
	void OnDrawGizmos() {
		tk2dCamera cam = GetComponent<tk2dCamera>();
		
		if(cam != null) {
			Gizmos.color = color;
			Gizmos.DrawWireCube(cam.transform.position, new Vector3(tk2dCamera.Instance.ScreenExtents.width, tk2dCamera.Instance.ScreenExtents.height, 1.0f));
			
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(cam.transform.position, new Vector3(10.24f, 7.68f, 1.0f));
		}
	}
}
