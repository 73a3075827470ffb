using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;

/// <summary>
/// Base for every level item in level JSON. It holds a position written through PositionConverter,
/// plus behaviours, child items and component names.
/// </summary>
public abstract class ItemModel
{
	[JsonConverter(typeof(PositionConverter))]
	public Vector2 position;
	public List<BehaviourModel> behaviours;
	public List<ItemModel> children;
	public List<String> components;

	/// <summary>
	/// The lists start empty, and null JSON values are ignored on load, so the lists stay non-null.
	/// </summary>
	public ItemModel()
	{
		position = new Vector2(0f, 0f);
		behaviours = new List<BehaviourModel>();
		children = new List<ItemModel>();
		components = new List<string>();
	}
}
