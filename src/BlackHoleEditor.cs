/*
 * Keeps an editor-placed black hole's model in step with its size and draws its event-horizon
 * outline. FixedUpdate compares the BlackHole's size with the last seen value and, on a change,
 * copies it to the model and asks the object to rescale. The outline made by drawEventHorizont
 * lives until a testLevel or levelLoad message destroys it.
 */
using UnityEngine;
using Vectrosity;

public class BlackHoleEditor : MonoBehaviour {
	private VectorLine _eventHorizont;
	private float _oldScale;
	private BlackHole _blackHoleScript;

	// Use this for initialization
	void Start () {
		SphereCollider collider = (SphereCollider)transform.collider;
		// Fixes the collider radius at 1, so any change in picking area has to come from the
		// object's scale.
		collider.radius = 1;
		
		_blackHoleScript = transform.GetComponent<BlackHole>();
		_oldScale = _blackHoleScript.size;
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate () {
		if(_oldScale != _blackHoleScript.size)
		{
			_blackHoleScript.model.size = _blackHoleScript.size;
			// SendMessage reaches every component on this GameObject, so any component with
			// scaleBlackHole rescales.
			SendMessage("scaleBlackHole");
			_oldScale = _blackHoleScript.size;
		}
	}
	
	public void drawEventHorizont() {
		float radius = 2.9f;
		//width: px
		float lineWidth = 2f;
		// Builds a 60-point continuous line, 2 pixels wide, shaped as a circle of radius 2.9
		// around the local origin; drawTransform makes it follow the black hole.
		_eventHorizont = new VectorLine("Outline", new Vector3[60], null, lineWidth, LineType.Continuous);
		_eventHorizont.MakeCircle(Vector3.zero, Vector3.forward, radius);
		_eventHorizont.joins = Joins.Weld;
		_eventHorizont.Draw3DAuto();
		_eventHorizont.drawTransform = transform;
	}
	
	private void testLevel()
	{
		VectorLine.Destroy(ref _eventHorizont);
	}
	
	private void levelLoad()
	{
		testLevel();
	}
	
}
