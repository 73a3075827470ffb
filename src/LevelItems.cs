using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the live scene objects built for a level. Every list starts empty, and gravitySeekerScript
/// stays null until it is assigned.
/// </summary>
public class LevelItems
{
	public List<Planet> planets;
	public List<GameObject> coins;
	public List<BlackHole> blackHoles;
	public List<MeteoriteSwarm> meteoriteSwarms;
	public GravitySeeker gravitySeekerScript;

    public LevelItems()
    {
        planets = new List<Planet>();
        coins = new List<GameObject>();
        blackHoles = new List<BlackHole>();
        meteoriteSwarms = new List<MeteoriteSwarm>();
    }
}
