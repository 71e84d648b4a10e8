using UnityEngine;

[System.Serializable]
public class CameraMover : MonoBehaviour
{
	public float smoothTimeMove = 1.5f ;
	private float xVelocity  = 0.0f ;
	public Transform  playerObject ;
	public float minCam ;
	public float maxCam ;

	void  FixedUpdate ()
	{
		// Clamps the current x to minCam..maxCam before damping, and the damped x after it, so the
		// camera stops at a limit.
		Vector3 position = transform.position;
		position .x = Mathf.Clamp (transform.position.x , minCam , maxCam);
		transform.position = position;
		// SmoothDamp keeps xVelocity between calls; it must persist across frames.
		position = transform.position;
		position .x = Mathf.Clamp (Mathf.SmoothDamp (transform.position.x , playerObject .position .x , ref xVelocity , smoothTimeMove) , minCam , maxCam);
		transform.position = position;
	}
}
