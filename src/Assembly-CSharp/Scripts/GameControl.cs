/*
 * Runs a sliding puzzle in which nullPoint is the empty slot. A clicked Points moves its piece
 * there only if nullPoint is among its goToPoints. After a 0.5-second tween, the piece and the
 * empty slot swap. CheckComplete then compares each point's fillPoint with its targetPoint and
 * re-enables play unless every one matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameControl : MonoBehaviour 
{
	public List<Points> points;

	public Points nullPoint;

	public static GameControl instance;

	public bool canPlay = true;

	bool isComplete = true;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	}

	void Update () 
	{
	}

	public void TryToGoNullPoint(Points selectedPoint)
	{
		for (int i = 0; i < selectedPoint.goToPoints.Count; i++) 
		{
			if (nullPoint.gameObject == selectedPoint.goToPoints[i].gameObject) 
			{
				canPlay = false;

				StartCoroutine(GoToNullPoint(selectedPoint));

				break;
			}
		}
	}

	IEnumerator GoToNullPoint(Points selectedPoint)
	{
		iTween.MoveTo(selectedPoint.fillPoint, iTween.Hash("position", nullPoint.transform.position,"time",0.5f,"easeType",iTween.EaseType.easeOutBounce));

		// This wait is slightly longer than the tween, so the piece has arrived before the piece
		// and the empty slot swap.
		yield return new WaitForSeconds(0.55f);

		nullPoint.fillPoint = selectedPoint.fillPoint;

		selectedPoint.fillPoint = null;

		nullPoint = selectedPoint;

		CheckComplete();
	}

	void CheckComplete()
	{
		isComplete = true;

		for (int i = 0; i < points.Count; i++) 
		{
			if (points[i] != null && points[i].fillPoint != points[i].targetPoint) 
			{
				isComplete = false;

				break;
			}
		}

		if (isComplete) 
		{
			Debug.Log("oyun bitti. Başardın");
		} 
		else 
		{
			Debug.Log("oyun bimtedii");

			canPlay = true;
		}
	}
}
