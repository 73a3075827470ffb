using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Subclass of ItemModel with no fields; its type alone marks a hero entry.
/// </summary>
public class HeroItemModel : ItemModel
{
	public HeroItemModel() : base()
	{
	}
}
