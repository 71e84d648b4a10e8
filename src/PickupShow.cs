/*
 * Reacts to a "Trigger" message, such as the one TriggerScript sends. It eases the object up to
 * heightToRaise above its starting height for 2 seconds, then fades its alpha toward 0. After
 * another 1.3 seconds it adds scoreAmount to Score.score and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupShow : MonoBehaviour
{
	private bool  isTriggered ;
	private bool  isFading ;
	public float heightToRaise ;
	public int scoreAmount ;
	public float smoothTimeMove = 1.5f ;
	private float yVelocity  = 0.0f ;
	public float smoothTimeFade = 0.6f ;
	private float yVelocityF  = 0.0f ;
	/// <summary>
	/// This is captured in Start, so the rise target stays fixed to the spawn height.
	/// </summary>
	private float  initialPosy ;

	void  Start ()
	{
		initialPosy = transform.position.y;
	}

	IEnumerator  Trigger ()
	{
		isTriggered = true ;
		yield return new WaitForSeconds(2);
		isFading = true;
		yield return new WaitForSeconds(1.3f);
		Score.score += scoreAmount;
		Destroy (gameObject);
		
	}

	void  Update ()
	{
		if (isTriggered && !isFading) {
			Vector3 position = transform.position;
			position .y = Mathf.SmoothDamp (transform.position.y , initialPosy+heightToRaise , ref yVelocity , smoothTimeMove);
			transform.position = position;
		}
		if (isFading) 
		{
			Color color = renderer. material .color;
			// SmoothDamp only approaches 0, so alpha may not reach 0 before the object is
			// destroyed.
			color.a = Mathf.SmoothDamp (color.a, 0 , ref yVelocityF , smoothTimeFade);
			renderer. material .color = color;
		}
	}
}
