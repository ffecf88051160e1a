/*
 * Immutable pair of a sprite and text for showing a progress item.
 */
using UnityEngine;

public class UserProgress
{
	private Sprite sprite;
	private string text;

	public UserProgress(Sprite sprite, string text)
	{
		this.sprite = sprite;
		this.text = text;
	}

	public Sprite getSprite()
	{
		return sprite;
	}

	public string getText()
	{
		return text;
	}
}
