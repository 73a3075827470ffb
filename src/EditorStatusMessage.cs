/*
 * Shows a status text that is cleared once its time runs out; each FixedUpdate counts down and
 * blanks the text after the time passes zero.
 */
using UnityEngine;

public class EditorStatusMessage : MonoBehaviour {

	private tk2dTextMesh _text;
	private float _restDuration;
	
	// Use this for initialization
	void Start () {
		_text = transform.GetComponent<tk2dTextMesh>();
		// Starting below zero means the text is blanked on the first FixedUpdate.
		_restDuration = -1f;
	}
	
	void FixedUpdate () {
		checkDuration();
	}
	
	public void setText(string text, float duration)
	{
		_text.text = text;
		_restDuration = duration;
	}
	
	private void checkDuration()
	{
		if(_restDuration < 0)
		{
			_text.text = string.Empty;
		}
		
		_restDuration -= Time.deltaTime;
	}
	
}
