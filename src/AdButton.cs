/*
 * Opens the iOS address on iPhone players and the Android address on every other platform.
 */
using UnityEngine;

public class AdButton : MonoBehaviour {

	public string iOSAdress;
	public string androidAdress;

	public void CallURL()
	{
		Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iOSAdress : androidAdress);
	}
}
