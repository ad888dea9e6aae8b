/*
 * Drives the scene only through Scene.Run commands and their status lines, occasionally setting
 * script fields directly first. Each test checks one behaviour: button clicks, spawning, the kill
 * zone, the touch control or the life bar.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's one scene, never run in parallel.
public class SceneTests
{
	/// <summary>
	/// xUnit makes a new instance per test, so every test starts from a rebuilt scene with time 0,
	/// timeScale 1 and the LinuxPlayer platform.
	/// </summary>
	public SceneTests() => Scene.Build();

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent(typeof(T).Name) as T;

	[Fact]
	public void PlayClickPlaysShrinksThenLoadsTest()
	{
		var output = new StringWriter();
		// Captures the "SonClick plays" line that AudioSource.Play writes.
		Console.SetOut(output);
		Assert.Contains("level none Play 72", Scene.Run("click 100 100"));
		Assert.Equal("SonClick plays", output.ToString().Trim());
		// 0.2 s is 12 more frames with no level yet; 6 frames later the level is Test and Play is
		// back to 80.
		Assert.Contains("level none Play 72", Scene.Run("wait 0.2"));
		Assert.Contains("level Test Play 80", Scene.Run("wait 0.1"));
	}

	[Fact]
	public void StartClickGoesThroughUiCamera()
	{
		// With the main camera 1000 units up, only the UiCamera ray can reach Start.
		GameObject.Find("Main Camera").transform.position = new Vector3(0, 1000, -10);
		Assert.Contains("level none Play 80 Start 72", Scene.Run("click 300 100"));
		Assert.Contains("level Test Play 80 Start 80", Scene.Run("wait 0.3"));
	}

	[Fact]
	public void SpawnerPlacesOnePedestrianFacingDestination()
	{
		Assert.Contains("pedestrians 0", Scene.Run("wait 3.45"));
		// 3.45 s and 1.1 s total 273 frames; the one copy stands on Depart, facing Destination.
		Assert.EndsWith("pedestrians 1 at (1000, 0, 0) facing (0, 0, 1)", Scene.Run("wait 1.1"));
	}

	[Fact]
	public void KillRemovesPedestriansOnlyAndRespawns()
	{
		Scene.Run("wait 4.6");
		// Play also has a collider and enters the trigger here, yet it must survive.
		Scene.Run("move Play 1000 0 100");
		Assert.NotNull(GameObject.Find("Play"));
		Assert.EndsWith("pedestrians 0", Scene.Run("move Pieton(Clone) 1000 0 100"));
		Assert.EndsWith("pedestrians 0", Scene.Run("wait 3.4"));
		Assert.Contains("pedestrians 1", Scene.Run("wait 1.2"));
	}

	[Fact]
	public void LeftLightsAndReadsWhileTouched()
	{
		Assert.Contains("left 0.05 alpha 0.75", Scene.Run("touch 50 400"));
		// "wait 0.02" rounds to a single frame, now without the touch.
		Assert.Contains("left 0 alpha 0.2", Scene.Run("wait 0.02"));
	}

	[Fact]
	public void LifeBarScalesAndClampsAtZero()
	{
		Assert.Contains("bar 0.42", Scene.Run("bar 42"));
		// The trailing space makes the match exact, so a value such as 0.5 would fail.
		Assert.Contains("bar 0 ", Scene.Run("bar -5"));
	}

	[Fact]
	public void ClickOffEveryButtonDoesNothing()
	{
		// x 200 lies in the gap between Play and Start.
		Scene.Run("click 200 100");
		Assert.Contains("level none Play 80 Start 80", Scene.Run("wait 1"));
	}

	[Fact]
	public void SecondClickWithinLockIsDropped()
	{
		Scene.Run("click 100 100");
		Scene.Run("wait 0.3");
		Assert.Contains("Play 80", Scene.Run("click 100 100"));
		Scene.Run("wait 0.5");
		Assert.Contains("Play 72", Scene.Run("click 100 100"));
		Scene.Run("wait 1");
		Get<BtGUi>("Play").shouldSetTime = true;
		Scene.Run("click 100 100");
		Assert.Contains("Play 72", Scene.Run("click 100 100"));
	}

	[Fact]
	public void ParamStillReachesPlayAndNoAnimatedKeepsScale()
	{
		var gui = Get<BtGUi>("Play");
		gui.Param = "x";
		gui.NoAnimated = true;
		Assert.Contains("level none Play 80", Scene.Run("click 100 100"));
		Assert.Contains("level Test Play 80", Scene.Run("wait 0.3"));
	}

	[Fact]
	public void ClickWaitsWhileTimeStopsUnlessItSetsTime()
	{
		// At timeScale 0 deltaTime is 0, so Time.time never advances and waiting coroutines never
		// resume.
		Time.timeScale = 0;
		Scene.Run("click 100 100");
		Assert.Contains("level none Play 72", Scene.Run("wait 1"));
		Get<BtUi>("Start").shouldSetTime = true;
		Scene.Run("click 300 100");
		Assert.Contains("Start 72", Scene.Run("click 300 100"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("level Test Play 80 Start 80", Scene.Run("wait 0.3"));
	}

	[Fact]
	public void AndroidAnswersTouchNotMouse()
	{
		// On Android the mouse click must be ignored and a touch at the same point accepted.
		Application.platform = RuntimePlatform.Android;
		Assert.Contains("Play 80", Scene.Run("click 100 100"));
		Assert.Contains("Play 72", Scene.Run("touch 100 100"));
	}

	[Fact]
	public void StartIgnoresMouseClickBeyond400()
	{
		// Start's box now begins 509.5 units along the camera ray from z -10; Play, moved to the
		// same depth, must still answer.
		Scene.Run("move Start 300 100 500");
		Scene.Run("move Play 100 100 500");
		Assert.Contains("Start 80", Scene.Run("click 300 100"));
		Assert.Contains("Play 72", Scene.Run("click 100 100"));
	}
}
