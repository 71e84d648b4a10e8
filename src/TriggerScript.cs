/*
 * While the player is inside this trigger volume, pressing Pickup sends a "Trigger" message to the
 * linked transform.
 */
using UnityEngine;

[System.Serializable]
public class TriggerScript : MonoBehaviour
{
	public Transform  trigger ;
	public bool  canBeTriggered  = false;

void  Update ()
	{
		if (canBeTriggered && Input.GetButtonDown("Pickup") && trigger)
		{
			trigger .SendMessage ("Trigger");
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
