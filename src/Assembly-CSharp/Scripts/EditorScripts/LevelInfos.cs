/*
 * Loads Levels.xml from the streaming assets folder on the first GetInstance call and turns each
 * Level element into a LevelDoc holding two square boolean grids. GetLevelInfos finds a level by
 * its number attribute and throws when none matches. A grid is read from text whose rows are
 * separated by dots, where '0' is false and any other character is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Xml;

public class LevelInfos
{
	List<LevelDoc> correctValuesForLevels;
	
	private string xmlString;
	private StringBuilder output;

	private static LevelInfos instance;
	public LevelInfos()
	{ 
		xmlString =System.IO.File.ReadAllText(Application.streamingAssetsPath+ "/Levels.xml");
		
		output = new StringBuilder(); 
		
		correctValuesForLevels = new List<LevelDoc>();  
		
		XmlDocument doc = new XmlDocument(); 

		// With no resolver set, external references in the XML are not fetched.
		doc.XmlResolver = null;
		
		doc.LoadXml(xmlString);
		
		XmlNodeList nodeList = doc.GetElementsByTagName("Level"); 
		
		for (int i =0; i<nodeList.Count; i++)
		{
			int levelNumber = int.Parse(nodeList[i].Attributes.GetNamedItem("number").Value);
			
			// The first child is taken as the front grid and the last child as the right grid,
			// whatever their element names.
			string frontText = nodeList[i].FirstChild.InnerText;
			
			string rightText = nodeList[i].LastChild.InnerText; 
			
			LevelDoc levelDoc = new LevelDoc(levelNumber,frontText,rightText);
			
			correctValuesForLevels.Add(levelDoc);
		} 
	}

	public static LevelInfos GetInstance
	{
		get
		{
			if(instance == null)
			{
				instance = new LevelInfos();
			}

			return instance;
		}
	}
	
	public LevelDoc GetLevelInfos(int levelNumber)
	{
		for (int i = 0; i < correctValuesForLevels.Count; i++) 
		{
			if(correctValuesForLevels[i].levelNumber == levelNumber)
			{
				return correctValuesForLevels[i];
			}
		}
		
		throw new System.IndexOutOfRangeException("There is no level with that number");
	}
}

public class LevelDoc
{
	public int levelNumber;
	
	public bool[,] frontGridValues;
	
	public bool[,] rightGridValues;
	
	public LevelDoc (int levelNumber,string frontText,string rightText)
	{
		this.levelNumber = levelNumber; 
		
		string[] frontStrings = frontText.Split('.');
		
		// The grid's side equals the row count, so each row needs at least that many characters.
		// For example, "010.111.000" gives a 3×3 grid.
		frontGridValues = new bool[frontStrings.Length,frontStrings.Length];
		
		for (int i = 0; i < frontStrings.Length; i++) 
		{
			for (int k = 0; k < frontStrings.Length; k++) 
			{
				frontGridValues[i,k] = (frontStrings[i][k].ToString()=="0") ? false : true;
			}
		}
		
		string[] rightStrings = rightText.Split('.');
		
		rightGridValues = new bool[rightStrings.Length,rightStrings.Length];
		
		for (int i = 0; i < rightStrings.Length; i++) 
		{
			for (int k = 0; k < rightStrings.Length; k++) 
			{
				rightGridValues[i,k] = (rightStrings[i][k].ToString()=="0") ? false : true;
			}
		}
	} 
		
}
