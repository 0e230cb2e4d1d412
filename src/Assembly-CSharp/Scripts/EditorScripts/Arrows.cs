/*
 * Turns a short click on this object into a camera preset. If the button is released within one
 * second of pressing, the object's name decides which CameraControl rotation to start.
 */
using UnityEngine; 

public class Arrows : MonoBehaviour 
{ 
	bool isPressed;
	float pressedTime;
	public CameraControl camControl;
	// Use this for initialization 

	void Start () 
	{ 
	} 
	
	// Update is called once per frame 
	void Update ()
	{ 
	} 

	void OnMouseDown()
	{
		isPressed = true; 
		pressedTime = Time.time;
	} 

	void OnMouseUp()
	{ 
		if (!isPressed) 
			return; 
		
		if (Time.time - pressedTime > 1) 
			return;
		
		if(name.Contains("XY"))
		{
			camControl.XYPos();
		}

		if(name.Contains("YZ"))
		{
			camControl.YZPos();
		}

		if(name.Contains("PER"))
		{
			camControl.PERPos();
		}
	} 

	void OnMouseEnter()
	{
	}

	void OnMouseExit()
	{
		
	}
} 
