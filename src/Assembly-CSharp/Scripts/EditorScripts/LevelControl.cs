/*
 * Builds the puzzle cube and judges the player's selection. Start reads sideCount and the target
 * coordinates from LevelData and sizes the cameras. CreateCubicPoints then spawns an n×n×n grid of
 * points plus rods, and marks the target points. Each CubicPoints click calls NewSelected, which
 * records the point's x-y-z key, blocks clicks through canPlay and runs CheckCompleted. On success
 * that method draws lines through ParticleManager and shows the next-level button; otherwise it
 * re-enables play.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour 
{
	public Transform cubeCenter;

	public GameObject pointPrefab;

	public GameObject clavusPrefab;

	public List<GameObject> pointsOfCube;

	public GameObject[,,] pointsArray;

	public Material selected;

	public Material unSelected;

	public Material selectedUnlit;

	public Color overColor;

	/// <summary>
	/// Holds x-y-z triples joined by underscores, for example "2-2-0_1-1-1_0-0-2". Each index must
	/// be below sideCount, or the array lookups throw.
	/// </summary>
	public string targetList;

	/// <summary>
	/// Keys of the selected points, kept in click order, which also sets the path of the success
	/// lines.
	/// </summary>
	public List<string> selectedList;

	public Text inputText;

	public InputField inputField;

	public GameObject nextLevelBtn;

	public int sideCount = 4;

	public List<Camera> sideCams;

	GameObject pointGo;

	public static LevelControl instance;

    public List<GameObject> lightList;

	/// <summary>
	/// Cleared by NewSelected and set again only when a check fails, so clicks are ignored during a
	/// check and after success.
	/// </summary>
	public bool canPlay = true;

	bool isComplete = true;

	bool isCompleteline;

	bool isthereMore;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		nextLevelBtn.SetActive(false);

        sideCount = LevelData.instance.sideCount;

        targetList = LevelData.instance.levelConrdinates;

		pointsArray = new GameObject[sideCount,sideCount,sideCount];

		for (int i = 0; i < sideCams.Count; i++) 
		{
			sideCams[i].orthographicSize = sideCount;	
		}

		// The field of view grows with the cube: sideCount 3 gives 50 degrees and 4 gives 60.
		Camera.main.fieldOfView = sideCount*10 + 20;

		CreateCubicPoints();
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.C))
		{
			CheckCompleted();
		}
	}

	void CreateCubicPoints()
	{
		// Points are 2 units apart and centred on cubeCenter. For sideCount 3, startOffset is -2,
		// so the coordinates are -2, 0 and 2.
		float startOffset = -1*(sideCount - 1);

		for (int x = 0; x < sideCount; x++) 
		{
			for (int y = 0; y < sideCount; y++) 
			{
				for (int z = 0; z < sideCount; z++) 
				{
					pointGo = Instantiate(pointPrefab) as GameObject;

					pointGo.transform.parent = cubeCenter; 

					pointGo.transform.localPosition = new Vector3(startOffset + x*2,startOffset + y*2,startOffset + z*2);

					// The key after the underscore is what NewSelected stores, so it must match
					// the format of targetList.
					pointGo.name = "point_" + x + "-" + y + "-" + z;

					pointsOfCube.Add(pointGo);

					pointsArray[x,y,z] = pointGo;

					pointGo = null;
				}
			}
		}

		// For each index pair (a,b), three rods are centred at (0,a,b), (a,b,0) and (a,0,b). Their
		// Y scale is set to -startOffset - 0.25, for example 1.75 for sideCount 3.
		for (int y = 0; y < sideCount; y++) 
		{
			for (int z = 0; z < sideCount; z++) 
			{
				pointGo = Instantiate(clavusPrefab) as GameObject;
				
				pointGo.transform.parent = cubeCenter; 
				
				pointGo.transform.localPosition = new Vector3(0,startOffset + y*2,startOffset + z*2); 
				
				pointGo.transform.localRotation = Quaternion.Euler(new Vector3(90,90,0));

				pointGo.transform.localScale = new Vector3(pointGo.transform.localScale.x,-1*startOffset - 0.25f,pointGo.transform.localScale.z);

				pointGo = null;

				pointGo = Instantiate(clavusPrefab) as GameObject;
				
				pointGo.transform.parent = cubeCenter; 
				
				pointGo.transform.localPosition = new Vector3(startOffset + y*2,startOffset + z*2,0); 
				
				pointGo.transform.localRotation = Quaternion.Euler(new Vector3(90,180,0));

				pointGo.transform.localScale = new Vector3(pointGo.transform.localScale.x,-1*startOffset - 0.25f,pointGo.transform.localScale.z);

					pointGo = null;

				pointGo = Instantiate(clavusPrefab) as GameObject;
				
				pointGo.transform.parent = cubeCenter; 
				
				pointGo.transform.localPosition = new Vector3(startOffset + y*2,0,startOffset + z*2); 
				
				pointGo.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));

				pointGo.transform.localScale = new Vector3(pointGo.transform.localScale.x,-1*startOffset - 0.25f,pointGo.transform.localScale.z);

				pointGo = null;
			}
		}

		for (int i = 0; i < targetList.Split('_').Length; i++) 
		{
			CubicPoints selectedPoint =  pointsArray[int.Parse(targetList.Split('_')[i].Split('-')[0]),int.Parse(targetList.Split('_')[i].Split('-')[1]),int.Parse(targetList.Split('_')[i].Split('-')[2])].GetComponent<CubicPoints>();

			selectedPoint.childObj.SetActive(true);

			selectedPoint.hasChild = true;
		}
	}

	public void NewSelected(bool isSelected,GameObject newPoint)
	{
		canPlay = false;

		if (isSelected) 
		{
			Debug.Log(newPoint.name + " selected");

			// Only the part after the underscore is stored, so "point_1-2-0" adds "1-2-0".
			selectedList.Add(newPoint.name.Split('_')[1]);
		} 
		else 
		{
			Debug.Log(newPoint.name + " unSelected");

			selectedList.Remove(newPoint.name.Split('_')[1]);
		}

		inputText.text = string.Empty;

		inputField.text = string.Empty;

		CheckCompleted();

		for (int i = 0; i < selectedList.Count; i++) 
		{
			inputField.text += selectedList[i] + "_";
		}
	}

	/// <summary>
	/// Every target needs at least one selected point along z at its (x,y) and along x at its
	/// (y,z); the first two loops check this. A third pass then rejects any selected point lying
	/// outside those projections.
	/// </summary>
	void CheckCompleted()
	{
		isComplete = true;

		for (int i = 0; i < targetList.Split('_').Length; i++) // frontView. z index
		{
			isCompleteline = false;

			for (int k = 0; k < sideCount; k++)
			{
				if (pointsArray[int.Parse(targetList.Split('_')[i].Split('-')[0]),int.Parse(targetList.Split('_')[i].Split('-')[1]),k].layer == 8)
				{
					isCompleteline = true;
				}
			}

			if (!isCompleteline) 
			{
				isComplete = false;
			}
		}

		for (int i = 0; i < targetList.Split('_').Length; i++) //sideview .x index
		{
			isCompleteline = false;
			
			for (int k = 0; k < sideCount; k++)
			{
				if (pointsArray[k,int.Parse(targetList.Split('_')[i].Split('-')[1]),int.Parse(targetList.Split('_')[i].Split('-')[2])].layer == 8)
				{
					isCompleteline = true;
				}
			}

			if (!isCompleteline) 
			{
				isComplete = false;
			}
		}

		if (isComplete) 
		{
			for (int x = 0; x < sideCount; x++) 
			{
				for (int y = 0; y < sideCount; y++) 
				{
					for (int z = 0; z < sideCount; z++) 
					{
						// A point is allowed when targetList contains both "x-y-" and "-y-z". With
						// the default targets, a selected 2-0-2 fails because "2-0-" is absent.
						if (!(targetList.Contains(x + "-" + y + "-") && targetList.Contains("-" + y + "-" + z))) //if one point doesnt have in targetList
						{
							if (pointsArray[x,y,z].layer == 8)
							{
								isComplete = false;

								Debug.Log("fazla desen var");
							}
						}
					}
				}
			}
		}

		// The selected points are collected in click order for the line animation, and canPlay
		// stays false, so the cube stays locked.
		if (isComplete) 
		{
			Debug.Log("2d basari");

            lightList.Clear();

            for (int i = 0; i < selectedList.Count; i++) 
            {
                lightList.Add(pointsArray[int.Parse(selectedList[i].Split('-')[0]),int.Parse(selectedList[i].Split('-')[1]),int.Parse(selectedList[i].Split('-')[2])]);
            }

			ParticleManager.instance.CreateLines(lightList);

			nextLevelBtn.SetActive(true);
		} 
		else 
		{
			Debug.Log("2d Yablis");

			canPlay = true;
		}
	}

	public void NextLevel()
	{
		// LevelData survives the reload, so Start rebuilds the cube with the advanced values.
		LevelData.instance.ChangeLevelData();

		Application.LoadLevel(Application.loadedLevel);
	}

	public void ReLoadLevel()
	{

		Application.LoadLevel(Application.loadedLevel);
	}
}
