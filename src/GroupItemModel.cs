using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Subclass of ItemModel with no fields; its type alone marks a group entry.
/// </summary>
public class GroupItemModel : ItemModel
{
	public GroupItemModel() : base()
	{
	}
}
