/*
 * Plays each scene through Program's command interface and checks the resulting objects, colours,
 * positions and console text with xUnit. Every test starts with Load, which points console output
 * at this test's StringWriter, empties FrameLoop.objects and clears LevelData.instance before
 * building the scene; these are static and would otherwise carry objects over from an earlier
 * test. Commands then pass through Program.Play exactly as typed lines would, each one followed by
 * two 0.02 s frames. The small finders read state back by object name, and log assertions search
 * everything written to the console, Debug.Log messages included.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests
{
	StringWriter log = new StringWriter();

	void Load(string scene, params string[] commands)
	{
		Console.SetOut(log);

		FrameLoop.objects.Clear();

		// LevelData.instance is static and would otherwise keep the object from an earlier test.
		LevelData.instance = null;

		Program.Load(scene);

		Play(commands);
	}

	void Play(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Play(command);
		}
	}

	static GameObject Find(string name)
	{
		// Unlike Program.Find, this returns null for a missing name, so a later member access
		// fails instead.
		return FrameLoop.objects.Find(go => go.name == name);
	}

	static Color Colour(string name)
	{
		// Reading material gives the renderer its own copy first, so tests compare colour values,
		// not material objects.
		return Find(name).GetComponent<Renderer>().material.color;
	}

	static string Place(string name)
	{
		return Find(name).transform.position.ToString();
	}

	static string Turn()
	{
		// Angles come out between 0 and 360 with one decimal, so a turn of -45 about y reads (0.0,
		// 315.0, 0.0).
		return Find("CameraRig").transform.rotation.eulerAngles.ToString();
	}

	[Fact]
	public void StartLevel()
	{
		Load("cube");

		Assert.Equal(27, LevelControl.instance.cubeCenter.Cast<Transform>().Count(t => t.name.StartsWith("point_")));

		Assert.Equal(27, FrameLoop.objects.Count(go => go.name == "Clavus(Clone)"));

		Assert.Equal("(-2.0, -2.0, 0.0)", Place("point_0-0-1"));

		Assert.Equal(3, Find("FrontCam").GetComponent<Camera>().orthographicSize);

		Assert.Equal(50, Camera.main.fieldOfView);

		Assert.True(Find("point_0-0-2").GetComponent<CubicPoints>().childObj.activeSelf);

		Assert.False(Find("point_0-0-1").GetComponent<CubicPoints>().childObj.activeSelf);
	}

	[Fact]
	public void SelectAndHover()
	{
		Load("cube", "click point_1-1-1", "click point_0-0-0");

		Assert.Equal(8, Find("point_1-1-1").layer);

		Assert.True(Find("point_1-1-1").GetComponent<CubicPoints>().bigChild.activeSelf);

		Assert.Equal("1-1-1_0-0-0_", LevelControl.instance.inputField.text);

		Assert.Equal(LevelControl.instance.selected.color, Colour("point_1-1-1"));

		Play("enter point_1-0-0");

		Assert.Equal(LevelControl.instance.overColor, Colour("point_1-0-0"));

		Assert.Equal(LevelControl.instance.unSelected.color, Colour("point_0-1-0"));

		Play("exit point_1-0-0", "click point_1-1-1");

		Assert.Equal(LevelControl.instance.unSelected.color, Colour("point_1-0-0"));

		Assert.Equal(0, Find("point_1-1-1").layer);

		Assert.False(Find("point_1-1-1").GetComponent<CubicPoints>().bigChild.activeSelf);

		Assert.Equal("0-0-0_", LevelControl.instance.inputField.text);
	}

	[Fact]
	public void SolveLevel()
	{
		Load("cube", "click point_2-2-0", "click point_1-1-1", "click point_0-0-2");

		Assert.Contains("2d basari", log.ToString());

		Assert.True(Find("NextLevel").activeSelf);

		Assert.False(LevelControl.instance.canPlay);

		// The expected lifetime is √3 × 0.6 ≈ 1.0392, compared to four decimal places.
		Assert.Equal(Math.Sqrt(3) * 0.6, Find("Particle(Clone)").GetComponent<ParticleSystem>().startLifetime, 4);

		Play("wait 1.1");

		Assert.Equal(2, FrameLoop.objects.Count(go => go.name == "Particle(Clone)"));
	}

	[Fact]
	public void NextLevelAndReload()
	{
		Load("cube", "next", "click point_0-1-0", "reload");

		Assert.Equal("0-1-0_1-0-1", LevelData.instance.levelConrdinates);

		Assert.Equal(8, LevelControl.instance.pointsOfCube.Count);

		Assert.Empty(LevelControl.instance.selectedList);

		Assert.Equal(0, Find("point_0-1-0").layer);
	}

	[Fact]
	public void TurnCamera()
	{
		Load("cube", "drag 10 5");

		Assert.Equal("(0.0, 350.0, 355.0)", Turn());

		Play("click XY", "wait 1");

		Assert.NotEqual("(0.0, 45.0, 0.0)", Turn());

		Play("wait 1");

		Assert.Equal("(0.0, 45.0, 0.0)", Turn());

		Play("click YZ", "wait 2");

		Assert.Equal("(0.0, 315.0, 0.0)", Turn());
	}

	[Fact]
	public void ReadLevelInfos()
	{
		Load("cube", "level 1");

		Assert.Contains("front 100.010.001 right 001.010.100", log.ToString());

		Assert.True(LevelInfos.GetInstance.GetLevelInfos(2).rightGridValues[0, 1]);
	}

	[Fact]
	public void SolveSlide()
	{
		// Starting from rows 1 2 3 / _ 4 6 / 7 5 8 with slot 3 empty, the clicks move tile 4, then
		// 5, then 8 into the gap, leaving 1 to 8 in order with tile_8 in slot 7 at (1, -2).
		Load("slide", "click slot_4", "wait 0.6", "click slot_7", "wait 0.6", "click slot_8", "wait 0.6");

		Assert.Contains("oyun bitti. Başardın", log.ToString());

		Assert.False(GameControl.instance.canPlay);

		Assert.Equal("(1.0, -2.0, 0.0)", Place("tile_8"));
	}

	[Fact]
	public void CheckRules()
	{
		Load("cube", "click point_2-2-0", "click point_1-1-1", "click point_0-0-0", "click point_0-0-2");

		Assert.DoesNotContain("2d basari", log.ToString());

		Assert.True(LevelControl.instance.canPlay);

		Play("click point_0-0-0", "key C");

		// Splitting on the phrase gives one more piece than it has occurrences, so this checks for
		// exactly two successes.
		Assert.Equal(2, log.ToString().Split("2d basari").Length - 1);

		Play("click point_0-1-0", "next", "next", "next");

		Assert.Equal(0, Find("point_0-1-0").layer);

		Assert.Equal(4, LevelData.instance.sideCount);

		Assert.Throws<IndexOutOfRangeException>(() => LevelInfos.GetInstance.GetLevelInfos(4));
	}

	[Fact]
	public void LongPressIsNoClick()
	{
		// Down and up reach each object more than a second apart, and the test expects neither the
		// point nor the camera to respond.
		Load("cube", "down point_1-1-1", "wait 1.1", "up point_1-1-1", "down XY", "wait 1.1", "up XY", "wait 2");

		Assert.Equal(0, Find("point_1-1-1").layer);

		Assert.Equal("(0.0, 0.0, 0.0)", Turn());
	}

	[Fact]
	public void SlideRules()
	{
		// Slot 2 does not touch the gap in slot 3; once tile 4 moves from slot 4 into slot 3, the
		// gap is in slot 4, which slot 0 does not touch, so only tile_4 moves.
		Load("slide", "click slot_2", "click slot_4", "click slot_0", "wait 0.6");

		Assert.Equal("(2.0, 0.0, 0.0)", Place("tile_3"));

		Assert.Equal("(0.0, 0.0, 0.0)", Place("tile_1"));

		Assert.Equal("(0.0, -1.0, 0.0)", Place("tile_4"));
	}
}
