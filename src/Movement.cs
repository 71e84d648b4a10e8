using UnityEngine;

[System.Serializable]
public class Movement : MonoBehaviour
{
	public float moveSpeed ;
	public float jumpForce ;
	static public bool grounded ;
	public float landDelay = 1f ;

	void  Update ()
	{
		// Jump applies on button release, only when the ground ray found something in the last
		// frame.
		if (Input.GetButtonUp("Jump") && grounded)
		{
			rigidbody . AddForce ( Vector3.up * jumpForce);
		}

		// Bit shift the index of the layer (8) to get a bit mask
int layerMask = 1 << 8;
 
// This would cast rays only against colliders in layer 8.
// But instead we want to collide against everything except layer 8. The ~ operator does this, it inverts a bitmask.
layerMask = ~layerMask;
 
Vector3 fwd = new Vector3(0, -1, 0);

// Does the ray intersect any objects excluding the player layer
if (Physics.Raycast(transform.position, fwd, 1, layerMask))
{
	grounded = true;
}
else
{
	grounded = false;
}
		
	}

	void  FixedUpdate ()
	{


		if (CharacterAnimation.stateIsIn != "crouch") {
			Vector3 position = rigidbody . position;
			// Moves the rigidbody position directly instead of using force, so horizontal speed is
			// exact but ignores collisions in that step.
			position .x += Input.GetAxis ("Horizontal") * moveSpeed * Time.deltaTime;
			rigidbody . position = position;
		}
	}
}
