/*
 * Shows the static score, which other scripts add to, as GUIText every frame.
 */
using UnityEngine;

[System.Serializable]
public class Score : MonoBehaviour
{
	static public int score = 0;

	void  Update ()
	{
		guiText.text = "Score: " + score;
	}
}
