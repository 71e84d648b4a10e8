/*
 * Runs each level as Main would, by calling Program.Load and then Engine.Frame with the names of
 * the keys held, and checks what the scripts leave in the objects, Score and Application.
 * Positions follow from Time.deltaTime of 0.1 a frame, so the frame counts and expected values
 * below are tied to the speeds and sizes set in Load. Keys must be released between presses, since
 * GetKeyDown only sees a key newly held.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the engine share static state, so each test starts from a clean one: two empty frames let go
// of the keys held before, then the statics are reset.
public class GameTests
{
	public GameTests ()
	{
		Engine.Frame ();
		Engine.Frame ();
		Score.score = 0;
		CharacterAnimation.stateIsIn = null;
		Movement.grounded = false;
		Application.levelToLoad = null;
		Application.hasQuit = false;
	}

	/// <summary>
	/// Also finds an object destroyed during the last frame, since Engine.Frame removes those only
	/// at its start.
	/// </summary>
	static GameObject Find (string name)
	{
		return Engine.objects.Find (o => o.name == name);
	}

	static void Play (int frames, params string[] keys)
	{
		for (var i = 0; i < frames; i++)
			Engine.Frame (keys);
	}

	[Theory]
	[InlineData ("Title", 2, "Cutscene1")]
	[InlineData ("Cutscene1", 3, "Cutscene2")]
	[InlineData ("Cutscene2", 2, "Game")]
	public void EnterShowsTheNextPictureAndAfterTheLastLoadsTheNextLevel (string level, int pictures, string nextLevel)
	{
		Program.Load (level);
		var screen = Find (level).GetComponent<GUITexture> ();
		// An empty frame after each Enter releases it so the next press counts; pictures - 1
		// presses walk the pictures, and one more loads the next level.
		for (var i = 1; i < pictures; i++) {
			Engine.Frame ("return");
			Engine.Frame ();
			Assert.EndsWith (i.ToString (), screen.texture.name);
		}
		Assert.Null (Application.levelToLoad);
		Engine.Frame ("return");
		Assert.Equal (nextLevel, Application.levelToLoad);
	}

	[Theory]
	[InlineData ("Title")]
	[InlineData ("End")]
	public void EscapeQuits (string level)
	{
		Program.Load (level);
		Engine.Frame ("escape");
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void RightMovesThePlayerButNotWhileJumpIsHeld ()
	{
		Program.Load ("Game");
		var player = Find ("Player").transform;
		Engine.Frame ();
		Engine.Frame ("right");
		// One frame of right moves moveSpeed 5 × 0.1 = 0.5.
		Assert.Equal (0.5f, player.position.x, 3);
		Play (2, "right", "Jump");
		Assert.Equal (0.5f, player.position.x, 3);
	}

	[Fact]
	public void ReleasingJumpLiftsThePlayerFromTheGroundButNotInTheAir ()
	{
		Program.Load ("Game");
		var body = Find ("Player").GetComponent<Rigidbody> ();
		Engine.Frame ();
		Engine.Frame ("Jump");
		Engine.Frame ();
		Assert.True (body.position.y > 0.9f);
		Engine.Frame ("Jump");
		var velocity = body.velocity.y;
		Engine.Frame ();
		// A second Jump in the air leaves only gravity: the velocity drops by 9.81 × 0.1 = 0.981.
		Assert.Equal (velocity - 9.81f * Time.deltaTime, body.velocity.y, 3);
	}

	[Fact]
	public void SpriteWalksTurnsJumpsAndLands ()
	{
		Program.Load ("Game");
		var player = Find ("Player");
		Play (3, "left");
		Assert.Equal (-0.2f, player.transform.localScale.x);
		Assert.Equal ("walk1", player.renderer.material.mainTexture.name);
		Engine.Frame ("Jump");
		var shown = new List<string> ();
		for (var i = 0; i < 30; i++) {
			Engine.Frame ();
			var name = player.renderer.material.mainTexture.name;
			// Only changes are recorded, so the list is the order of textures shown.
			if (shown.Count == 0 || shown [shown.Count - 1] != name)
				shown.Add (name);
		}
		Assert.Equal (new[] { "crouch", "jump", "crouch", "idle" }, shown);
	}

	[Fact]
	public void CameraEasesAfterThePlayerWithinItsLimits ()
	{
		Program.Load ("Game");
		var camera = Find ("Camera").transform;
		Play (4, "right");
		Assert.InRange (camera.position.x, 0.01f, 1);
		Play (20, "left");
		Assert.Equal (0f, camera.position.x);
	}

	[Theory]
	[InlineData (7, 15)]
	[InlineData (0, 0)]
	public void PickupInTheZoneScoresAndRemovesTheGem (int stepsRight, int score)
	{
		Program.Load ("Game");
		var gem = Find ("Gem");
		// Seven frames right at 0.5 reach x = 3.5, inside the zone's span 2.5 to 5.5; none leaves
		// the player at 0, outside it.
		Play (stepsRight, "right");
		Engine.Frame ("Pickup");
		Play (40);
		Assert.Equal (score, Score.score);
		Assert.Equal ("Score: " + score, Find ("Score").GetComponent<GUIText> ().text);
		Assert.Equal (score == 0, (bool)gem);
	}

	[Fact]
	public void GateFadesAwayOnlyAtTheUnlockScore ()
	{
		Program.Load ("Game");
		var gate = Find ("Gate");
		Score.score = 14;
		Play (20);
		Assert.Equal (1f, gate.renderer.material.color.a);
		Score.score = 15;
		Engine.Frame ();
		// One frame at the unlock score takes alpha from 1 to 0.9; ten more bring the gate to its
		// end, where the overloaded == reports it as null.
		Assert.Equal (0.9f, gate.renderer.material.color.a, 3);
		Play (10);
		Assert.True (gate == null);
	}

	[Fact]
	public void StandingInTheExitLoadsTheEndAndLeavingStopsTheFade ()
	{
		Program.Load ("Game");
		var blackScreen = Find ("BlackScreen").GetComponent<GUITexture> ();
		// 22 frames right reach x = 11, inside the Exit's span 10.5 to 13.5; six left reach 8,
		// outside, and six right bring the player back.
		Play (22, "right");
		Play (5);
		Play (6, "left");
		var alpha = blackScreen.color.a;
		Play (5);
		Assert.InRange (alpha, 0.1f, 1);
		Assert.Equal (alpha, blackScreen.color.a);
		Play (6, "right");
		Play (30);
		Assert.Equal (4, Application.levelToLoad);
	}

	[Fact]
	public void EnterFadesEachEndPictureThenQuits ()
	{
		Program.Load ("End");
		var pictures = new[] { "theend", "end0", "end1" }.Select (name => Find (name).GetComponent<GUITexture> ()).ToArray ();
		Engine.Frame ("return");
		Play (2);
		Assert.Equal (new[] { false, true, false }, pictures.Select (p => p.color.a < 1));
		Engine.Frame ("return");
		Play (2);
		Assert.Equal (new[] { false, true, true }, pictures.Select (p => p.color.a < 1));
		Assert.False (Application.hasQuit);
		Engine.Frame ("return");
		Assert.True (Application.hasQuit);
	}
}
