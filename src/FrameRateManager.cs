/*
 * Gives lazy global access to the FrameRateCalculator on the object named "GameController".
 */
using UnityEngine;

public class FrameRateManager
{
	private static FrameRateCalculator _instance=null;
	public static FrameRateCalculator Instance
	{
		get
		{
			// Unity's null comparison is also true for a destroyed component, so a destroyed cache
			// triggers a fresh lookup.
			if(_instance==null)
			{
				_instance= GameObject.Find("GameController").GetComponent<FrameRateCalculator>();
			}
			return _instance;
		}
	}
}
