/*
 * Draws particle lines through a list of points, one segment at a time. The coroutine creates a
 * particle for each consecutive pair and waits out that particle's lifetime before the next. The
 * lifetime scales with segment length, by default 0.6 seconds per 2 units, so a 4-unit segment
 * lasts 1.2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour 
{
	public GameObject cube;

	public GameObject particle;

	public static ParticleManager instance;

	public float oneUnitLifetime = 0.6f;

	public float oneUnitDistance = 2;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	}

	public void CreateLines(List<GameObject> points)
	{
		StartCoroutine(CreateLineByLine(points));
	}

	IEnumerator CreateLineByLine(List<GameObject> points)
	{
		for (int i = 0; i < points.Count - 1; i++) 
		{
			CreateLine(points[i].transform.position,points[i+1].transform.position);

			yield return new WaitForSeconds(((points[i+1].transform.position - points[i].transform.position).magnitude/oneUnitDistance)*oneUnitLifetime);
		}
	}

	void CreateLine(Vector3 point1,Vector3 point2)
	{
		GameObject newParticle = Instantiate(particle,point1,Quaternion.identity) as GameObject;

		Vector3 diffs = point2 - point1;

		newParticle.GetComponent<ParticleSystem>().startLifetime = (diffs.magnitude/oneUnitDistance)*oneUnitLifetime;

		Debug.Log("point diffs: " + diffs + " magn: " + diffs.magnitude);

		// The cube is placed on the segment and aimed at point2, so parenting to it with a 90° X
		// rotation orients the particle along the segment. The particle is then reparented to
		// cubeCenter.
		cube.transform.position = point1;

		cube.transform.LookAt(point2);

		newParticle.transform.parent = cube.transform;

		newParticle.transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));

		newParticle.transform.parent = LevelControl.instance.cubeCenter.transform;
	}
}
