/*
 * At start, tints the attached tk2dSprite with the theme color for key; without a sprite it does
 * nothing.
 */
using UnityEngine;
using System;

public class TintSprite : MonoBehaviour 
{
	public String key;
	private tk2dSprite sprite;

	// Use this for initialization
	void Start () 
	{
		sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.color = GameModel.Instance.getColorForKey(key);
		}
	}
}
