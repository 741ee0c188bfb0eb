/*
 * A popup with a title and a content text.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
	public SpriteText titleText;
	public SpriteText contentText;

	public void SetTitleText(string text)
	{
		titleText.Text = text;
	}

	public void SetContentText(string text)
	{
		contentText.Text = text;
	}
}
