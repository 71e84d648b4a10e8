/*
 * Picks the character's texture each frame from a shared state string, player input and the
 * grounded flag that Movement sets. stateIsIn is static so Movement can read it: Movement blocks
 * horizontal motion while the state is "crouch". Pressing Jump sets "crouch" and releasing it sets
 * "jumping". Touching ground while "jumping" starts Landed, which shows the crouch texture for 0.3
 * seconds before returning to idle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterAnimation : MonoBehaviour
{
	public Texture2D[] walk ;
	public int walkFrameOn  = 0;
	public Texture2D jump ;
	public Texture2D damaged ;
	public Texture2D croutch ;
	public Texture2D dieing ;
	public Texture2D idle ;
	static public string stateIsIn ; //"idle" "walk", "jumping", "crouch", "dead", "hit"
	public float landDelay = 3 ;
	public float animationFR = 5 ;
	/// <summary>
	/// Grows every frame in every state, but is reset only when a walk frame advances.
	/// </summary>
	private float  animationTime  = 0f;

	IEnumerator  GotHit ()
	{
		stateIsIn = "hit";
		yield return new WaitForSeconds(0.3f);
		stateIsIn = "idle";
	}

	IEnumerator  Landed ()
	{
		stateIsIn = "crouch";
		yield return new WaitForSeconds(0.3f);
		stateIsIn = "idle";
	}

	void  Update ()
	{
		if (stateIsIn == "jumping" && Movement.grounded)
			StartCoroutine(Landed());
			
		
		animationTime += Time.deltaTime ;
		// With animationFR 5, a new walk frame is shown about every 0.2 seconds.
		if (stateIsIn == "walk" && (animationTime > 1/animationFR))
		{
			walkFrameOn += 1;
			// Wraps the frame index, so with 4 textures the order is 1, 2, 3, 0.
			if (walkFrameOn == walk.Length)
				walkFrameOn = 0;
				
				
			transform. renderer . material . mainTexture = walk [walkFrameOn];
			animationTime = 0;
		}
		if (stateIsIn == "jumping")
		{
			transform. renderer . material . mainTexture = jump;
		}
		if (stateIsIn == "crouch")
		{
			transform. renderer . material . mainTexture = croutch;
		}
		if (stateIsIn == "idle")
		{
			transform. renderer . material . mainTexture = idle;
		}
		
		if (Input.GetButtonDown("Jump"))
		{
			stateIsIn = "crouch";
		}
		if (Input.GetButtonUp("Jump"))
		{
			stateIsIn = "jumping";
		
		}
		
		// "dead" and "hit" skip the input branch, so that state lasts until something else changes
		// it, such as the GotHit coroutine.
		if (stateIsIn == "dead")
		{
			transform. renderer . material . mainTexture = dieing;
		}
		else
		if (stateIsIn == "hit")
		{
			transform. renderer . material . mainTexture = damaged;
		}
			else
		{
			if (!Movement.grounded)
			{
				stateIsIn = "jumping";
				
				if (Input.GetAxis("Horizontal") < -0.1f)
				{
						Vector3 scale = transform.localScale;
						// An x scale of -0.2 mirrors the sprite to face left, and 0.2 faces right.
						scale.x = -0.2f;
						transform.localScale = scale;
				}
				if (Input.GetAxis("Horizontal") > 0.1f)
				{
					Vector3 scale = transform.localScale;
					scale.x = 0.2f;
					transform.localScale = scale;
				
				}
			}
			else
			{
				// Returning here while crouched on the ground stops horizontal input from
				// replacing "crouch" with "walk".
				if (stateIsIn == "crouch")
				return;
					
				if (Input.GetAxis("Horizontal") < -0.1f)
				{
						Vector3 scale = transform.localScale;
						scale.x = -0.2f;
						transform.localScale = scale;
					stateIsIn = "walk";
				}
				else if (Input.GetAxis("Horizontal") > 0.1f)
				{
					Vector3 scale = transform.localScale;
					scale.x = 0.2f;
					transform.localScale = scale;
					stateIsIn = "walk";
				}
				else if ((stateIsIn != "crouch") && (stateIsIn != "jumping"))
					stateIsIn = "idle";
			}
		}
		
		
	}
}
