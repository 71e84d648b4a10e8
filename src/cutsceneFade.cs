/*
 * After trigger() is called, lowers the GUITexture's alpha by 2 per second, so it fades from 1 to
 * 0 in half a second.
 */
using UnityEngine;

[System.Serializable]
public class cutsceneFade : MonoBehaviour
{
	private bool  isTriggered ;

	public virtual void  trigger ()
	{
		print ("called");
		isTriggered = true;
	}

	void  Update ()
	{
		if (isTriggered) 
		{
			Color color = guiTexture.color;
			color.a -= 2 * Time.deltaTime;
			guiTexture.color = color;
		}
	}
}
