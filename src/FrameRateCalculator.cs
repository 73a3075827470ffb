/*
 * Estimates the frame rate by averaging frame times over 30-frame batches. It also exposes a
 * configured minimum and target rate for other code to read.
 */
using UnityEngine;

public class FrameRateCalculator : MonoBehaviour
{
	#region Private Variables

	/// <summary>
	/// Stays 0 until the first batch of 30 frames finishes.
	/// </summary>
	private float _lastSecondFPS;
	private int _frameCounter;
	private float _timeCounter;

	/// <summary>
	/// Not used in the calculation; it is only returned by getMinFPS.
	/// </summary>
	[SerializeField]
	private float _minFPS = 30.0f;
	

	[SerializeField]
	private float _targetFPS = 40.0f;

	#endregion

	#region Unity Methods

	void Start ()
	{
		_lastSecondFPS = 0;
		_frameCounter = 0;
		_timeCounter = 0;	
	}

	void Update ()
	{
		mesureFrames();
	}

	#endregion

	#region Utility Methods

	public float getLastSecondFPS()
	{
		return _lastSecondFPS;
	}

	private void mesureFrames()
	{
		// The frame that computes and resets adds no time, so each sample covers 30 of every 31
		// frames.
		if(_frameCounter < 30)
		{
			_timeCounter+= Time.deltaTime;
			_frameCounter++;
		}
		else
		{
			// For example, 30 frames in 0.75 s gives 40.
			_lastSecondFPS = _frameCounter / _timeCounter;
			
			_frameCounter = 0;
			_timeCounter = 0;
		}
	}

	public float getMinFPS()
	{
		return _minFPS;
	}
	
	public float getTargetFPS()
	{
		return _targetFPS;
	}

	#endregion
}
