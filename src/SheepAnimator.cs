/*
 * Plays the sheep's clips on the model shown, root, which CharacterManager.ChangeCharacter sets.
 */
using UnityEngine;

public class SheepAnimator : MonoBehaviour
{
	private static SheepAnimator instance;

	/// <summary>
	/// Each Play method reads this object's Animation at call time, so root must be set and must
	/// hold an Animation before any clip is played.
	/// </summary>
	public GameObject root;

	private void Awake()
	{
		// The last animator awoken is the one Instance returns.
		instance = this;
	}

	public void PlayGoingDown()
	{
		root.animation.Play("GoingDown");
	}

	public void PlayGoingUp()
	{
		root.animation.Play("GoingUp");
	}

	public void PlayJump()
	{
		root.animation.Play("Jump");
	}

	public void PlayRocket()
	{
		root.animation.Play("Rocket");
	}

	public void PlaySpring()
	{
		root.animation.Play("Spring");
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static SheepAnimator Instance {
		get { return instance; }
	}
}
