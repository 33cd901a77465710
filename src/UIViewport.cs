using UnityEngine;

/// <summary>
/// This script will resize the attached camera's viewport to match the specified UI game object.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
    private Camera mCam;
    public float fullSize = 1f; // orthographic size for a viewport of full screen height

    void Start () 
	{
		mCam = GetComponent<Camera>();
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Screen space starts at the bottom-left, so br.y is the lower edge. With
				// tl=(100,600) and br=(500,200) on 1000x800, the rect is (0.1,0.25,0.4,0.5).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
                // Scaling by the height ratio keeps world units per pixel equal to a full-screen
                // camera. A height of 0.5 halves fullSize.
                float mSize = fullSize * rect.height; // scale orthographic size by the viewport height ratio

                if (rect != mCam.rect)
				{
                    mCam.rect = rect;
				}
                if (mCam.orthographicSize != mSize)
                {
                    mCam.orthographicSize = mSize;
                }
                this.mCam.enabled = true;
            }
            else
			{ // hide camera view, when not activeinHierarchy
				this.mCam.enabled = false;
			}
		}
	}
}
