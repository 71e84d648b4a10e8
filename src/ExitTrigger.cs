/*
 * Fades a full-screen GUITexture in by 0.3 alpha per second while the player is inside this
 * trigger, and loads the given level once alpha passes 1.
 */
using UnityEngine;

[System.Serializable]
public class ExitTrigger : MonoBehaviour
{
	public bool  canBeTriggered  = false;
	public GUITexture blackScreen ;
	public int levelToLoadOnCollission ;

	void  Update ()
	{
		if (canBeTriggered) 
		{
			Color color = blackScreen.color;
			color.a += 0.3f * Time.deltaTime;
			blackScreen.color = color;
		}
		// This check runs even after the player leaves, and leaving does not reset alpha.
		if (blackScreen.color.a > 1) 
		{
			Application.LoadLevel(levelToLoadOnCollission);

		}
	}

	void  OnTriggerEnter ( Collider other   )
	{
		if (other. tag == "Player")
		{
			canBeTriggered = true;
		}
	}

	void  OnTriggerExit ( Collider other   )
	{
		if (other. tag == "Player")
		{
			canBeTriggered = false;
		}
	}
}
