/*
 * Marks one slot of the puzzle: its sprite is hidden and its piece is snapped onto it at start. A
 * click asks GameControl to move that piece into the empty slot when play is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Points : MonoBehaviour 
{
	public List<Transform> goToPoints;

	public GameObject fillPoint;

	public GameObject targetPoint;

	// Use this for initialization
	void Start () 
	{ 
		gameObject.GetComponent<SpriteRenderer>().enabled = false;

		if (fillPoint != null) 
		{
			fillPoint.transform.position = transform.position;
		}
	}

	void OnMouseDown()
	{
		if (!GameControl.instance.canPlay)
			return;
		
		GameControl.instance.TryToGoNullPoint(this);
	}
}
