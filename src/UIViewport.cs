/*
 * In each LateUpdate, projects two corner transforms through the source camera and fits this
 * camera's normalized viewport rect and orthographic size to that screen area. The camera is
 * disabled while the top-left corner is inactive.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;	// Top-left corner of the viewport
	public Transform bottomRight;	// Bottom-right corner of the viewport
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if(sourceCamera == null){
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy ) {
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// For example, on a 1000x800 screen with tl (100,700) and br (500,300), the rect
				// is x 0.1, y 0.375, width 0.4, height 0.5, and the size is fullSize*0.5.
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				float areaHeight = fullSize * rect.height;

				// Values are assigned only when they change.
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != areaHeight) mCam.orthographicSize = areaHeight;

				mCam.enabled = true;
			}
			else {
				mCam.enabled = false;
			}
		}
	}
}
