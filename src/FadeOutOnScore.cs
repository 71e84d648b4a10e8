/*
 * Once the shared Score.score reaches unlockScore, lowers the alpha of every listed object by 1
 * per second and destroys each object whose alpha drops below 0.
 */
using UnityEngine;

[System.Serializable]
public class FadeOutOnScore : MonoBehaviour
{
	public GameObject[] objectsToFadeOut ;
	public int unlockScore = 15 ;

	void  Update ()
	{
		// The fade continues only while the last array entry is not null.
		if (Score.score >= unlockScore && objectsToFadeOut [ (objectsToFadeOut.Length - 1) ] != null) 
		{
			for (var i= 0; i < objectsToFadeOut .Length; i++)
			{
				Color color = objectsToFadeOut [ i ] . renderer . material . color;
				color . a -= 1 * Time.deltaTime;
				objectsToFadeOut [ i ] . renderer . material . color = color;
				
				if (objectsToFadeOut [ i ] . renderer . material . color . a < 0) 
				{
					Destroy (objectsToFadeOut [ i ]);
				}
			}
		}
		
		
		
	}
}
