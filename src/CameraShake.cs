using UnityEngine;


public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	
	// How long the object should shake for.
	
	public float shake = 0f;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			// Falls back to this object's own transform.
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		// The rest position is captured on enable, and every shake frame offsets from it.
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// shake counts down seconds scaled by decreaseFactor, so shake 1 with factor 2 lasts
			// 0.5 s.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}

}
