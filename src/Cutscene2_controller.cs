using UnityEngine;

public partial class Cutscene2_controller : MonoBehaviour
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
		// Enter advances one picture per press; after the last one it loads the Game scene.
		if (Input.GetKeyDown ("return")) {
			currentframe++;
			if (currentframe > scenearray.Length - 1) {
				currentframe = scenearray.Length;
				Application.LoadLevel ("Game");
			} else
				guiTexture.texture = scenearray [currentframe];
		}
	}
}
