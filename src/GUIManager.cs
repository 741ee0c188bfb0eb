/*
 * Holds the camera that draws the HUD.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	private static GUIManager instance;

	public Camera hudCamera;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static GUIManager Instance {
		get { return instance; }
	}
}
