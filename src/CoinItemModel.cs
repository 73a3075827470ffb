/*
 * Subclass of ItemModel with no fields of its own; its type alone marks a coin entry.
 */
using UnityEngine;
using Newtonsoft.Json;

public class CoinItemModel : ItemModel
{
	public CoinItemModel() : base()
	{
	}
}
