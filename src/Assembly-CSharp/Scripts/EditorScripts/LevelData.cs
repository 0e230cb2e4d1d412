/*
 * Holds the current level's target string and cube size across scene loads. The first instance
 * persists and later ones destroy their objects. ChangeLevelData steps through levelTargets and
 * levelSides, staying on the last entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData : MonoBehaviour 
{
	public string levelConrdinates = "2-2-0_1-1-1_0-0-2";
	
	public int sideCount = 3;

	public static LevelData instance;

	int currentLevel;

	public List<string> levelTargets;
	public List<int> levelSides;

	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		} 
		else 
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(transform.gameObject);
	}

	public void ChangeLevelData()
	{
		if (currentLevel < levelTargets.Count - 1) 
		{
			currentLevel ++;	
		}

		levelConrdinates = levelTargets[currentLevel];

		sideCount = levelSides[currentLevel];
	}
}
