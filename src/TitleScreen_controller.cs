using UnityEngine;

public partial class TitleScreen_controller : MonoBehaviour
{
	public Texture[] start;
	public int current;

	// Use this for initialization
	void Start ()
	{	
}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown ("return")) {
			current++;
			// After the last title picture this loads Cutscene1.
			if(current > start.Length-1) {
				current = start.Length;
				Application.LoadLevel("Cutscene1");
			} else
				guiTexture.texture = start[current];
		}
			// GetKey fires on every frame while Escape is held, not only on the press.
			if(Input.GetKey(KeyCode.Escape) )
			{
				Application.Quit ();
			}
	}
}
