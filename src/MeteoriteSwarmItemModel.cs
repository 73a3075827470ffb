using UnityEngine;
using Newtonsoft.Json;

public class MeteoriteSwarmItemModel : ItemModel
{
	/// <summary>
	/// Read and written as a two-number array.
	/// </summary>
	[JsonConverter(typeof(VectorConverter))]
	public Vector2 meteoriteDirection;

	public float meteoriteSize = 0.2f; // Size of the meteorites
	public float meteoriteSpeed = 5f; // Speed of the meteorites

	public float meteoriteSpawnTime = 3f; // Delay to release new meteorite
	public float meteoriteLifeTime = 10f; // Life time of a meteorite

	public float meteoriteRotation = 90f; // Absolute rotation of the meteorites

	/// <summary>
	/// Repeats the field initialisers. These defaults stay for any field the level JSON omits.
	/// </summary>
	public MeteoriteSwarmItemModel() : base()
	{
		meteoriteSize = 0.2f; // Size of the meteorites
		meteoriteSpeed = 5f; // Speed of the meteorites

		meteoriteSpawnTime = 3f; // Delay to release new meteorite
		meteoriteLifeTime = 10f; // Life time of a meteorite

		meteoriteRotation = 90f; // Absolute rotation of the meteorites

		// Zero vector unless the level gives a direction.
		meteoriteDirection = new Vector2(0f, 0f);
	}
}
