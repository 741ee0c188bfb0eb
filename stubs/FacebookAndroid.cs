/*
 * Stand-in for the Facebook Android plugin and the sign-in and sharing service behind it, not the
 * plugin: logging in always succeeds and makes the session valid, and a post is printed with its
 * caption. Nothing leaves this machine.
 */
using System;
using UnityEngine;

public static class FacebookAndroid
{
	static bool sessionValid;

	public static void init(string appId)
	{
		sessionValid = false;
	}

	public static bool isSessionValid()
	{
		return sessionValid;
	}

	public static void showLoginDialog()
	{
		sessionValid = true;
		FacebookAndroidManager.AuthSucceeded();
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Debug.Log("Facebook post: " + linkName + " " + link + " - " + caption);
		FacebookAndroidManager.DialogSucceeded("postMessage");
	}
}

public static class FacebookAndroidManager
{
	public static event Action authDidSucceedEvent;
	public static event Action<string> dialogDidSucceedEvent;

	internal static void AuthSucceeded()
	{
		if (authDidSucceedEvent != null)
			authDidSucceedEvent();
	}

	internal static void DialogSucceeded(string dialog)
	{
		if (dialogDidSucceedEvent != null)
			dialogDidSucceedEvent(dialog);
	}
}
