/*
 * Knows whether a popup is open; PopupMethods sets it when one opens or closes.
 */
using UnityEngine;

public class ButtonMethods : MonoBehaviour
{
	private static ButtonMethods instance;

	public bool popupOn;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static ButtonMethods Instance {
		get { return instance; }
	}
}
