/*
 * The player drags the world under the sheep: while the mouse or finger is held, the sheep's
 * horizontal speed follows the drag, a drag to the left moving the sheep to the right. Once
 * released, the speed dies off, divided by deceleration each second; the cape lowers it so the
 * sheep glides further. No input is taken while the game is not started (death and restart).
 */
using UnityEngine;

public class Drag : MonoBehaviour
{
	/// <summary>
	/// Speed given by one pixel of drag in a frame.
	/// </summary>
	public float dragSpeed = 1.0f;
	public float deceleration = 1.35f;

	private float lastMouseX;

	private void Update()
	{
		CharacterMotorC motor = CharacterMotorC.Instance;

		if (GameMaster.Instance.GameStart && Input.GetMouseButton(0))
		{
			if (!Input.GetMouseButtonDown(0))
			{
				motor.movement.velocity.x = (lastMouseX - Input.mousePosition.x) * dragSpeed;
			}
			lastMouseX = Input.mousePosition.x;
		}
		else
		{
			motor.movement.velocity.x /= Mathf.Pow(deceleration, Time.deltaTime);
		}
	}
}
