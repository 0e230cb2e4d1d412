/*
 * Rotates the attached object while the left mouse button is dragged. It also offers three preset
 * orientations, each tweened by iTween over two seconds.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	Vector3   lastPos;

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			lastPos = Input.mousePosition;
		} 
		else if (Input.GetMouseButton (0))
		{
			Vector3 diff = Input.mousePosition - lastPos;
			lastPos = Input.mousePosition;
			// A horizontal drag turns the object about Y and a vertical drag turns it about Z. For
			// example, moving 10 pixels right rotates it -10 degrees about Y.
			transform.Rotate (0, -diff.x, -diff.y);
		}
		else if (Input.GetMouseButtonUp(0))
		{
		}
	}

	public void XYPos()
	{
		iTween.RotateTo(gameObject, new Vector3(0,45,0), 2);
	}

	public void YZPos()
	{
		iTween.RotateTo(gameObject, new Vector3(0,-45,0), 2);
	}

	public void PERPos()
	{
		iTween.RotateTo(gameObject, new Vector3(0,0,0), 2);
	}

	void  OnGUI () {
	}
}
