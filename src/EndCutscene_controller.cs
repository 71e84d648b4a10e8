/*
 * Steps through an end sequence one Return press at a time, sending "trigger" to each listed
 * object in turn, and quits after the last one or on Escape.
 */
using UnityEngine;

public partial class EndCutscene_controller : MonoBehaviour
{
	public GameObject[] scenearray;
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
			// With three objects and currentframe starting at 0, presses trigger indices 1 and 2,
			// and the third press quits.
			if (currentframe > scenearray.Length - 1) {
				currentframe = scenearray.Length;
				Application.Quit();
			} else
				scenearray [currentframe].SendMessage("trigger");
		} else if( Input.GetKeyDown("escape") ){
			Application.Quit();
		}
	}
}
