using UnityEngine;

public class FPCameraShake : MonoBehaviour 
{

	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shakeDuration;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.05f;
	public float decreaseFactor = 2f;
	
	Vector3 originalPos;
	
	/// <summary>
	/// camTransform is always replaced by this transform. The rest position is captured on each
	/// enable.
	/// </summary>
	void OnEnable()
	{
		camTransform = transform;
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{
		if (shakeDuration > 0)
		{
			//shake left, right, up, down
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			// Example: with decreaseFactor 2, a shakeDuration of 1 lasts 0.5 s.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
