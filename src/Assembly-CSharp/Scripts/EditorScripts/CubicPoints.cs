/*
 * Lets one grid point of the cube be toggled by a short click while LevelControl allows play.
 * Selecting swaps the material, moves the point to layer 8 and shows bigChild, and LevelControl is
 * told so it can record the choice and check the puzzle. Hovering tints the material and leaving
 * restores the remembered colour.
 */
using UnityEngine;

public class CubicPoints : MonoBehaviour 
{
	public bool isSelected;

	public GameObject childObj;

	public bool hasChild;

	public GameObject bigChild;

	Renderer pointRenderer;

	bool isPressed;

	float pressedTime;

	Color lastColor;

	// Use this for initialization
	void Start () 
	{
		pointRenderer = gameObject.GetComponent<Renderer>();

		gameObject.layer = 0;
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

		if (!LevelControl.instance.canPlay)
			return;

		isSelected = !isSelected;

		if (isSelected) 
		{
			pointRenderer.material = LevelControl.instance.selected;

			// Layer 8 is how LevelControl.CheckCompleted recognises selected points, and layer 0
			// marks them unselected.
			gameObject.layer = 8;

			lastColor = LevelControl.instance.selected.color;

			bigChild.SetActive(true);
		} 
		else 
		{
			pointRenderer.material = LevelControl.instance.unSelected;

			gameObject.layer = 0;

			lastColor = LevelControl.instance.unSelected.color;

			bigChild.SetActive(false);
		}

		LevelControl.instance.NewSelected(isSelected,gameObject);
	}

	void OnMouseEnter()
	{
		lastColor = pointRenderer.material.color;

		pointRenderer.material.color = LevelControl.instance.overColor;
	}
	
	void OnMouseExit()
	{
		pointRenderer.material.color = lastColor;
	}
}
