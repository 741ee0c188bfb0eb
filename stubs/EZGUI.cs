/*
 * Stand-in for the EZ GUI controls, not the library: a text, a sprite that keeps the animation it
 * plays, a button that calls its target's method when the host taps it, and a scroll list that
 * holds its items under it. Nothing is drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;
}

public class PackedSprite : MonoBehaviour
{
	public int animIndex;

	public void PlayAnim(int index)
	{
		animIndex = index;
	}
}

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE
	{
		NORMAL,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public SpriteText spriteText;
	public CONTROL_STATE controlState;

	public void SetControlState(CONTROL_STATE state)
	{
		controlState = state;
	}

	/// <summary>
	/// A tap from the host: the target's method runs unless the button is disabled.
	/// </summary>
	public void Tap()
	{
		if (controlState != CONTROL_STATE.DISABLED && scriptWithMethodToInvoke)
			Host.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
}

public class UIScrollList : MonoBehaviour
{
	public List<GameObject> items = new List<GameObject>();

	public void AddItem(GameObject item)
	{
		item.transform.parent = transform;
		items.Add(item);
	}
}
