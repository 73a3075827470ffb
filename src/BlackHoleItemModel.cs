/*
 * Level data for a black hole; size defaults to 1 and active to true.
 */
using UnityEngine;
using Newtonsoft.Json;

public class BlackHoleItemModel : ItemModel
{
	public float size;
	public bool active;
	
	public BlackHoleItemModel() : base()
	{
		size = 1.0f;
		active = true;
	}
}
