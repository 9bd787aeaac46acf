/*
 * Sets the clip range of the UIPanel on this GameObject from two marker objects, the left-top and
 * right-bottom corners of a region, scaled by the UI camera's pixel size. It works once each time
 * the component is enabled and then disables itself, so re-enabling it makes it recalculate.
 */
using UnityEngine;

public class UIClipPanelCalculater : MonoBehaviour {
	
	public GameObject regionLeftTop;
	public GameObject regionRightBottom;
	public UIPanel clippingPanel;
	public Camera uiCamera;
	
	// Use this for initialization
	void Start () {
		// On first activation OnEnable runs before Start, so that first pass uses the panel set in
		// the inspector; only later enables use this lookup.
		clippingPanel = this.gameObject.GetComponent(typeof(UIPanel)) as UIPanel;
	}

	void OnEnable () 
	{
		UpdateContents();
	}
	
	public void UpdateContents () {
		if(null == regionLeftTop || null == regionRightBottom || null == clippingPanel || false == clippingPanel.gameObject.activeInHierarchy || false == uiCamera)
		{
			this.enabled = false;
			return;
		}
		
		CalculateClipRect();
		
		this.enabled = false;
	}
	
	public bool CalculateClipRect()
	{
		if(UIDrawCall.Clipping.None != clippingPanel.clipping)
		{
			clippingPanel.gameObject.transform.localPosition = Vector3.zero;		
		
			Vector3 pRightBottom		= regionRightBottom.transform.localPosition;
			Vector3 pLeftTop			= regionLeftTop.transform.localPosition;
			// The corner positions are scaled by the camera size. With corners (-0.5, 0.5) and
			// (0.5, -0.5) on an 800 by 600 camera, width is 800, height 600 and the centre is (400
			// - 400, 300 - 300) = (0, 0).
			float fRegionWidth			= (float)(pRightBottom.x - pLeftTop.x) * uiCamera.pixelWidth;
			float fRegionHeight			= (float)(pLeftTop.y - pRightBottom.y) * uiCamera.pixelHeight;
			
			
			Vector4 pRange				= Vector4.zero;
			pRange.x					= (float)(fRegionWidth * 0.5f + (float) (pLeftTop.x * uiCamera.pixelWidth));
			pRange.y					= (float)(fRegionHeight * 0.5f + (float)(pRightBottom.y * uiCamera.pixelHeight));
			pRange.z					= fRegionWidth;
			pRange.w					= fRegionHeight;
	
			clippingPanel.clipRange		= pRange;			
			clippingPanel.gameObject.transform.localPosition = Vector3.zero;
		}
		return true;
	}//end of CalculateClipRect
}
