// Plays the game in the engine's place: builds each level's objects as its scene would, runs one frame per
// line of standard input (its words the keys held) and prints what each frame shows.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Order matters: Main starts at index 0, and a level requested by number is looked up here, so the
/// exit's levelToLoadOnCollission of 4 loads "End".
/// </summary>
public static class Program
{
	public static readonly string[] levels = { "Title", "Cutscene1", "Cutscene2", "Game", "End" };

	static Texture2D Picture (string name)
	{
		return new Texture2D { name = name };
	}

	/// <summary>
	/// A full-screen picture whose GUITexture holds the picture shown; the controller added to it
	/// in Load is given the pictures to put there.
	/// </summary>
	static GameObject Screen (string name, Texture2D picture)
	{
		var screen = new GameObject (name);
		screen.AddComponent<GUITexture> ().texture = picture;
		return screen;
	}

	/// <summary>
	/// Position is the box's centre and size its full extent, so Ground at y = -0.5 with height 1
	/// has its top at 0, and the Player at y = 0.5 with height 1 stands on it.
	/// </summary>
	static GameObject Box (string name, float x, float y, float width, float height, bool isTrigger)
	{
		var box = new GameObject (name);
		box.transform.position = new Vector3 (x, y, 0);
		var collider = box.AddComponent<Collider> ();
		collider.size = new Vector3 (width, height, 0);
		collider.isTrigger = isTrigger;
		return box;
	}

	// Clears the last level and builds the objects of the level named.
	public static void Load (string level)
	{
		Console.WriteLine ("Level: " + level);
		// Destroying before clearing makes any reference the scripts still hold test false, and
		// Engine.Frame drops coroutines whose owner is destroyed.
		Engine.objects.ForEach (o => UnityEngine.Object.Destroy (o));
		Engine.objects.Clear ();
		if (level == "Title")
			Screen ("Title", Picture ("title0")).AddComponent<TitleScreen_controller> ().start = new Texture[] { Picture ("title0"), Picture ("title1") };
		if (level == "Cutscene1")
			Screen ("Cutscene1", Picture ("intro0")).AddComponent<Cutscene_controller> ().scenearray = new Texture[] { Picture ("intro0"), Picture ("intro1"), Picture ("intro2") };
		if (level == "Cutscene2")
			Screen ("Cutscene2", Picture ("story0")).AddComponent<Cutscene2_controller> ().scenearray = new Texture[] { Picture ("story0"), Picture ("story1") };
		if (level == "Game") {
			Box ("Ground", 0, -0.5f, 100, 1, false);
			var player = Box ("Player", 0, 0.5f, 1, 1, false);
			player.tag = "Player";
			player.layer = 8;
			player.AddComponent<Rigidbody> ();
			player.AddComponent<Renderer> ();
			var movement = player.AddComponent<Movement> ();
			movement.moveSpeed = 5;
			movement.jumpForce = 60;
			var animation = player.AddComponent<CharacterAnimation> ();
			animation.walk = new[] { Picture ("walk0"), Picture ("walk1"), Picture ("walk2") };
			animation.jump = Picture ("jump");
			animation.croutch = Picture ("crouch");
			animation.idle = Picture ("idle");
			var cameraMover = new GameObject ("Camera").AddComponent<CameraMover> ();
			cameraMover.playerObject = player.transform;
			cameraMover.maxCam = 20;
			new GameObject ("Score").AddComponent<GUIText> ().gameObject.AddComponent<Score> ();
			// The gem floats above its zone; the zone overlaps the 1-wide player while |x - 4| <
			// (2 + 1) / 2, that is for x between 2.5 and 5.5.
			var gem = Box ("Gem", 4, 1.5f, 0.5f, 0.5f, true);
			gem.AddComponent<Renderer> ().material.mainTexture = Picture ("gem");
			var pickupShow = gem.AddComponent<PickupShow> ();
			pickupShow.heightToRaise = 1;
			// Equal to the gate's unlockScore below, so the one gem is enough to open the gate.
			pickupShow.scoreAmount = 15;
			Box ("GemZone", 4, 0.5f, 2, 1, true).AddComponent<TriggerScript> ().trigger = gem.transform;
			var gate = Box ("Gate", 8, 1.5f, 0.5f, 3, false);
			gate.AddComponent<Renderer> ().material.mainTexture = Picture ("gate");
			var fadeOutOnScore = gate.AddComponent<FadeOutOnScore> ();
			fadeOutOnScore.objectsToFadeOut = new[] { gate };
			fadeOutOnScore.unlockScore = 15;
			var blackScreen = Screen ("BlackScreen", Picture ("black")).GetComponent<GUITexture> ();
			// The black screen starts fully transparent, so Show prints it with a=0.
			blackScreen.color = new Color (0, 0, 0, 0);
			var exitTrigger = Box ("Exit", 12, 0.5f, 2, 1, true).AddComponent<ExitTrigger> ();
			exitTrigger.blackScreen = blackScreen;
			exitTrigger.levelToLoadOnCollission = 4;
		}
		if (level == "End") {
			var pictures = new[] { "theend", "end0", "end1" }.Select (name => Screen (name, Picture (name))).ToArray ();
			foreach (var picture in pictures)
				picture.AddComponent<cutsceneFade> ();
			new GameObject ("EndCutscene").AddComponent<EndCutscene_controller> ().scenearray = pictures;
		}
	}

	/// <summary>
	/// Builds one frame's text for an object: its name, a position only for colliders and the
	/// camera, a texture from the GUITexture or else the renderer's material, an alpha only when
	/// below 1 and any GUIText, as in "Gem (4, 1.5) gem".
	/// </summary>
	static string Show (GameObject o)
	{
		var text = o.name;
		if (o.GetComponent<Collider> () || o.GetComponent<CameraMover> ())
			text += string.Format (" ({0:0.##}, {1:0.##})", o.transform.position.x, o.transform.position.y);
		var guiTexture = o.GetComponent<GUITexture> ();
		var texture = guiTexture ? guiTexture.texture : o.renderer ? o.renderer.material.mainTexture : null;
		var alpha = guiTexture ? guiTexture.color.a : o.renderer ? o.renderer.material.color.a : 1;
		if (texture)
			text += " " + texture.name;
		if (alpha < 1)
			text += string.Format (" a={0:0.##}", alpha);
		if (o.GetComponent<GUIText> ())
			text += " " + o.GetComponent<GUIText> ().text;
		return text;
	}

	public static void Main ()
	{
		// Makes the float formats in Show write a dot, whatever the machine's culture.
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Load (levels [0]);
		string line;
		for (var frame = 1; !Application.hasQuit && (line = Console.ReadLine ()) != null; frame++) {
			// Empty entries are dropped, so a blank line is a frame with no keys held and doubled
			// spaces add no empty key.
			Engine.Frame (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			// Destroyed objects stay in the list until the next frame starts, so they are filtered
			// out here.
			Console.WriteLine (frame + ": " + string.Join (" | ", Engine.objects.Where (o => o).Select (Show)));
			if (Application.levelToLoad != null)
				Load (Application.levelToLoad as string ?? levels [(int)Application.levelToLoad]);
			// Cleared after every frame so a request loads only once.
			Application.levelToLoad = null;
		}
		if (Application.hasQuit)
			Console.WriteLine ("Quit");
	}
}
