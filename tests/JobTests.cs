// One short test a job of the game, played through the start's levels and the stand-in's frames.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Keeps the scene lines that start with the prefix, cut to the text from the first parenthesis
	/// (the position, then any camera size or sound state), sorted so level order does not matter.
	/// Prefabs are not in the level, so only placed or instantiated copies count.
	/// </summary>
	private static string[] Scene(string prefix) => Program.Run("scene").Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(l.IndexOf('('))).OrderBy(p => p).ToArray();

	[Fact]
	public void MenuCameraOrbitsTheOrigin()
	{
		Program.Run("load Menu");
		// One second is 60 frames of 1/60 s. The camera is built at (0, 10, -20), 20 from the
		// origin; (-7.5, 10, -18.5) keeps the height and is still about 20 away, as 7.5² + 18.5² =
		// 398.5.
		Program.Run("wait 1");
		Assert.Equal(new[] { "(-7.5, 10.0, -18.5)" }, Scene("Main Camera "));
	}

	[Fact]
	public void MenuCarSwaysOnBothAxesInStep()
	{
		Program.Run("load Menu");
		// The car is built at (7, 0, 0); both expected points lie as far off x 7 as off z 0: +3 at
		// 0.5 s, -2.9 at 1.5 s.
		Program.Run("wait 0.5");
		Assert.Equal(new[] { "(10.0, 0.0, 3.0)" }, Scene("Car "));
		Program.Run("wait 1");
		Assert.Equal(new[] { "(4.1, 0.0, -2.9)" }, Scene("Car "));
	}

	[Fact]
	public void HowToPagesTurnWithTheArrowKeysWithinThePages()
	{
		Program.Run("load HowTo");
		// No frame runs for os, and the value is static and survives Load, so each HowTo test sets
		// it itself.
		Program.Run("os Linux");
		Assert.Contains("Label \"1 / 3\"", Program.Run("key left"));
		Program.Run("key right");
		Program.Run("key right");
		Assert.Contains("Label \"3 / 3\"", Program.Run("key right"));
		string sliding = Program.Run("wait 0.7");
		Assert.DoesNotContain("/ 3", sliding);
		Assert.Contains("DrawTexture \"howTo3\" (475, 0, 800, 480)", sliding);
		Assert.Contains("DrawTexture \"howTo3\" (0, 0, 800, 480)", Program.Run("wait 0.5"));
	}

	[Fact]
	public void HowToPagesTurnWithSwipesOfMoreThan100PixelsOnAndroid()
	{
		Program.Run("load HowTo");
		Program.Run("os Android");
		Assert.Contains("\"1 / 3\"", Program.Run("key right"));
		// Each swipe is one frame with a touch beginning at y 240 and one with it ending: 500 to
		// 400 is 100 pixels and turns nothing, 500 to 399 is 101 and turns to page 2, and 300 to
		// 500 on page 1 stays there.
		Assert.Contains("\"1 / 3\"", Program.Run("swipe 500 400"));
		Assert.Contains("\"2 / 3\"", Program.Run("swipe 500 399"));
		Assert.Contains("\"1 / 3\"", Program.Run("swipe 399 500"));
		Assert.Contains("\"1 / 3\"", Program.Run("swipe 300 500"));
	}

	[Fact]
	public void HowToBackPlaysThePushSoundAndLoadsTheMenuHalfASecondLater()
	{
		Program.Run("load HowTo");
		// The click lasts one frame, as Frame clears it; LoadLevel only sets the pending level, so
		// 24 frames bring nothing and 12 more pass half a second, when Build prints the loaded
		// line.
		Program.Run("click 100 440");
		Assert.Single(Scene("SE_push "));
		Assert.DoesNotContain("loaded", Program.Run("wait 0.4"));
		Assert.Contains("loaded Menu", Program.Run("wait 0.2"));
	}

	[Fact]
	public void CityIsAGridOfTurnedTilesClosedByEdgesWithABuildingAtEveryBuildPoint()
	{
		Program.Run("load Main");
		Program.Run("wait 0.1");
		int[] centres = { -300, -100, 100, 300 };
		Assert.Equal(centres.SelectMany(x => centres.Select(z => $"({x}.0, 0.0, {z}.0)")).OrderBy(p => p), Scene("Map0"));
		Assert.Equal(centres.SelectMany(c => new[] { $"({c}.0, 0.0, 400.0)", $"({c}.0, 0.0, -400.0)", $"(400.0, 0.0, {c}.0)", $"(-400.0, 0.0, {c}.0)" }).OrderBy(p => p), Scene("MapEnd "));
		// Instantiate clones each tile's BuildPoint children too, placed at the tile's position
		// plus their offset turned with the tile.
		string[] buildPoints = Scene("BuildPoint ");
		Assert.Equal(32, buildPoints.Distinct().Count());
		Assert.Equal(buildPoints, Scene("Building0"));
		// The build points lie 30 and 10 off their tile's centre: x takes 30 on tiles turned by 0 or
		// 180 degrees, 10 on the others.
		Assert.Contains(buildPoints, p => Regex.IsMatch(p, @"^\(-?(70|130|270|330)\.0,"));
		Assert.Contains(buildPoints, p => Regex.IsMatch(p, @"^\(-?(90|110|290|310)\.0,"));
	}

	[Fact]
	public void CountdownBlinksZoomsOutAndHoldsTheCarsThenPlayBegins()
	{
		Program.Run("load Main");
		string three = Program.Run("wait 0.5");
		Assert.Contains("DrawTexture \"startBackTex\"", three);
		Assert.Contains("Label \"3\" (", three);
		Assert.DoesNotContain("startBackTex", Program.Run("wait 0.3"));
		Assert.Contains("Label \"2\" (", Program.Run("wait 0.7"));
		Assert.Equal(new[] { "(0.0, 50.0, 0.0) size 20" }, Scene("Main Camera "));
		// MainCar was built at y 2 and RivalCar01 at y 3, so both are held lower here.
		Assert.Equal(new[] { "(0.0, 0.3, 0.0)" }, Scene("MainCar "));
		Assert.Equal(new[] { "(0.0, 1.5, -30.0)" }, Scene("RivalCar01 "));
		Assert.Contains("Label \"1\" (", Program.Run("wait 1"));
		// Wire names each GUIStyle after its field, so labelStyle2 in a draw line marks
		// GameController's field of that name.
		Assert.DoesNotContain("labelStyle2", Program.Run("wait 0.6"));
		Assert.Equal(new[] { "(0.0, 50.0, 0.0) size 30" }, Scene("Main Camera "));
	}

	[Fact]
	public void ScoreGrowsEachSecondAndMoneyPaysBySecondsSinceTheLastPickup()
	{
		Program.Run("load Main");
		Program.Run("wait 3");
		Assert.Contains("\"10 pts\\n", Program.Run("wait 1.5"));
		Program.Run("wait 4");
		// The first Money has a trigger collider, so MainCar gets OnTriggerEnter and CarChange
		// removes that piece, leaving two of three.
		string pickup = Program.Run("touch Money");
		Assert.Contains("\"+ 1800 pts\"", pickup);
		Assert.Contains("\"1850 pts\\n", pickup);
		Assert.Equal(2, Scene("Money ").Length);
		Program.Run("wait 2.5");
		Assert.Contains("\"+ 1830 pts\"", Program.Run("touch Money"));
		Assert.DoesNotContain("+ 1830", Program.Run("wait 1.3"));
	}

	[Fact]
	public void EachPoliceCarCostsOneHitPointAndAddsToTheCount()
	{
		Program.Run("load Main");
		// With the 10 s interval, 606 frames bring the first car, cloned at the controller's (0,
		// 0, -100), not the prefab's origin.
		string first = Program.Run("wait 10.1");
		Assert.Contains("\"Police Car\\n+ 1\"", first);
		Assert.Contains("Label \"9\" (", first);
		Assert.Equal(new[] { "(0.0, 0.0, -100.0)" }, Scene("PoliceCar "));
		Assert.Contains("\"Police Car\\n02\"", Program.Run("wait 1.2"));
		// By 81.3 s eight cars have come, one each 10 s, so the count shown falls from 10 to 2.
		string low = Program.Run("wait 70");
		Assert.Contains("Label \"2\" (", low);
		Assert.Contains("labelStyle5", low);
		Assert.DoesNotContain("labelStyle4", low);
	}

	[Fact]
	public void NoHitPointsLeftLaunchesTheCarAndEndsTheGameAsBroken()
	{
		Program.Run("load Main");
		// Ten cars by 100 s leave no hit points; MainCar's Rigidbody is moved by its velocity each
		// frame, which shows the launch.
		Program.Run("wait 101");
		Assert.Matches(@"^\(0\.0, [1-9]\d+\.\d, 0\.0\)$", Scene("MainCar ").Single());
		Assert.Equal(new[] { "(0.0, 0.0, -100.0) playing" }, Scene("PoliCarOnController "));
		string over = Program.Run("wait 2");
		Assert.Contains("\"GAME OVER\"", over);
		Assert.Contains("\"--- Broken your Car ---\"", over);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "(0.0, 0.0, -100.0) stopped" }, Scene("PoliCarOnController "));
		Assert.Single(Scene("SE_gameoverBomb "));
		Assert.True(Scene("Bomb ").Length > 1);
	}

	[Fact]
	public void TouchingAPoliceCarEndsTheGameAsArrested()
	{
		Program.Run("load Main");
		Program.Run("wait 4");
		// No police car has come by 4 s, so the first Police is RivalCar01; without a collider it
		// reaches MainCar as OnCollisionEnter.
		Program.Run("touch Police");
		string over = Program.Run("wait 2.1");
		Assert.Contains("\"GAME OVER\"", over);
		Assert.Contains("\"--- Arrested by the Police ---\"", over);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void OnlyAScoreAboveTheBestIsARecord()
	{
		for (int run = 0; run < 2; run++)
		{
			// PlayerPrefs is static, so the second run meets the first run's 1850 as its best and
			// gets no record.
			Program.Run("load Main");
			Program.Run("wait 4.5");
			Program.Run("touch Money");
			Program.Run("touch Police");
			string over = Program.Run("wait 2.1");
			Assert.Contains(run == 0 ? "\"New Record : 1850pts GET\"" : "\"1850pts GET\"", over);
			Assert.Equal(run == 0 ? 1 : 0, Scene("SE_best ").Length);
		}
	}

	[Fact]
	public void GameOverButtonsLoadTheirLevelWithTimeRunningAgain()
	{
		foreach ((int x, string level) in new[] { (150, "Menu"), (550, "Main") })
		{
			Program.Run("load Main");
			Program.Run("wait 3.5");
			Program.Run("touch Police");
			Program.Run("wait 2.1");
			// A level loaded through LoadLevel keeps the time scale, unlike the load command, so 1
			// here shows the click itself restored it.
			Program.Run($"click {x} 400");
			Assert.Equal(1f, Time.timeScale);
			Assert.Single(Scene("SE_push "));
			Assert.DoesNotContain("loaded", Program.Run("wait 0.4"));
			Assert.Contains("loaded " + level, Program.Run("wait 0.2"));
		}
	}

	[Fact]
	public void PauseIsOfferedOnlyDuringPlayAndResumes()
	{
		Program.Run("load Main");
		Assert.DoesNotContain("labelStyle11", Program.Run("click 10 170"));
		Assert.Equal(1f, Time.timeScale);
		// The button spans x 0 to 48 and y 153.6 to 201.6, so (10, 170) lies inside it.
		Assert.Contains("Button \"\" (0, 153.6, 48, 48) labelStyle11", Program.Run("wait 3.5"));
		string paused = Program.Run("click 10 170");
		Assert.Equal(0f, Time.timeScale);
		Assert.All(new[] { "\"MENU\"", "\"RESUME\"", "\"RESTART\"" }, button => Assert.Contains(button, paused));
		Program.Run("click 350 400");
		Assert.Equal(1f, Time.timeScale);
	}
}
