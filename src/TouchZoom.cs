/*
 * Scales an object with a two-finger pinch, measuring finger distance from the moment the second
 * touch lands and clamping the scale between m_fScaleMin and m_fScaleMax.
 */
using UnityEngine;

public class TouchZoom : MonoBehaviour {
	public GameObject m_Object;
	private float m_fOldDistance;
	private float m_fNowDistance;
	private Vector3 m_vOldScale;

	public float m_fScaleMin=0.3f;
	public float m_fScaleMax=2f;
	public float m_fZoomPower =800f;

	public UIDragObject m_DragObj;
	public BoxCollider2D m_BoxCollider;

	void MultiTouch(){
		if(Input.touchCount>1){
			Touch actionTouch = Input.GetTouch(1);
			// The distance and scale taken when the second touch begins are the baseline for every
			// later frame of that pinch.
			if(actionTouch.phase == TouchPhase.Began){
				m_fOldDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				m_vOldScale = m_Object.transform.localScale;
			}
			m_fNowDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			Zoom();
		}
	}
	void Zoom(){
		// Spreading the fingers from 200 to 600 pixels with power 800 adds 0.5, so scale 1 becomes
		// 1.5 on x and y.
		float l_fZoomDir = (m_fNowDistance - m_fOldDistance) / m_fZoomPower;
		m_Object.transform.localScale =m_vOldScale;
		m_Object.transform.localScale = new Vector3( m_vOldScale.x + l_fZoomDir, m_vOldScale.y + l_fZoomDir,m_vOldScale.z );

		// Only x is checked, and a clamped scale also sets z to 1.
		if(m_Object.transform.localScale.x<=m_fScaleMin)
			m_Object.transform.localScale = new Vector3( m_fScaleMin, m_fScaleMin,1 );

		if(m_Object.transform.localScale.x>=m_fScaleMax)
			m_Object.transform.localScale = new Vector3( m_fScaleMax, m_fScaleMax,1 );
	}

	/// <summary>
	/// The drag component and its collider are switched together, so dragging can be turned off
	/// during a pinch.
	/// </summary>
	public void SetDragState(bool _bState){
		m_DragObj.enabled = _bState;
		m_BoxCollider.enabled = _bState;
	}

	// Update is called once per frame
	void Update () {
		MultiTouch();
	}
}
