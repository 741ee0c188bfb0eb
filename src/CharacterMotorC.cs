/*
 * Moves the sheep. Each frame gravity pulls the vertical speed down, never below -maxFallSpeed,
 * and the CharacterController beside it moves by the velocity. The horizontal speed comes from
 * Drag or the rocket; a bounce or a cloud jump sets the vertical speed and inputJump.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorMovement
{
	public Vector3 velocity;
	public float gravity = 20.0f;
	public float maxFallSpeed = 30.0f;
}

public class CharacterMotorC : MonoBehaviour
{
	private static CharacterMotorC instance;

	public CharacterMotorMovement movement = new CharacterMotorMovement();

	/// <summary>
	/// Set with the speed of a jump; the jump keeps that speed on the frame it is taken.
	/// </summary>
	[HideInInspector]
	public bool inputJump;

	private CharacterController controller;

	private void Awake()
	{
		instance = this;
		controller = GetComponent<CharacterController>();
	}

	private void Update()
	{
		if (inputJump)
		{
			inputJump = false;
		}
		else
		{
			movement.velocity.y = Mathf.Max(movement.velocity.y - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);
		}

		controller.Move(movement.velocity * Time.deltaTime);
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static CharacterMotorC Instance {
		get { return instance; }
	}
}
