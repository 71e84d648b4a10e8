using UnityEngine;
using Xunit;

// The scripts and the engine share static state, so each test starts from a clean one.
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
		for (var i = 1; i < pictures; i++) {
			Engine.Frame ("return");
			Engine.Frame ();
			Assert.EndsWith (i.ToString (), screen.texture.name);
		}
		Assert.Null (Application.levelToLoad);
		Engine.Frame ("return");
		Assert.Equal (nextLevel, Application.levelToLoad);
	}
}
