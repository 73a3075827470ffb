/*
 * Converts PlanetMode to and from its name.
 */
using System;

public static class PlanetModeHelper
{
	public static PlanetMode generateTypeFromString(string type)
	{
		// Enum.Parse is case-sensitive, throws on an unknown name and throws on null.
		PlanetMode returnType = (PlanetMode)Enum.Parse(typeof(PlanetMode), type);
		
		return returnType;
	}
	
	public static string generateStringFromType(PlanetMode type)
	{
		string returnString = type.ToString();
		
		return returnString;
	}
}
