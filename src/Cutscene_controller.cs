using UnityEngine;

public partial class Cutscene_controller : MonoBehaviour
{
	public Texture[] scenearray;
	public int currentframe;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown ("return")) {
			currentframe++;
			// Past the last picture this loads Cutscene2 instead of indexing beyond the array.
			if (currentframe > scenearray.Length - 1) {
				// Clamping to Length keeps later presses from growing the counter.
				currentframe = scenearray.Length;
				Application.LoadLevel ("Cutscene2");
			} else
				guiTexture.texture = scenearray [currentframe];
		}
	}
}
