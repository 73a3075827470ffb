/*
 * Editing aid for a meteorite swarm. It creates a direction handle as a child, offset by the
 * swarm's direction, and draws a red Vectrosity line from the swarm to the handle plus a circle
 * around the origin. Each physics step it writes the normalized swarm-to-handle direction back
 * into the swarm model, and testLevel destroys both lines.
 */
using UnityEngine;
using Vectrosity;

public class MeteoriteSwarmEditor : MonoBehaviour 
{
	
	private MeteoriteSwarm _meteoriteSwarmScript;
	
	// Direction stuff
	private GameObject _directionController;
	private Vector3 _positionOffset;
	private VectorLine _line;
	private Texture2D _arrowTexture;
	
	// Origin circle
	private VectorLine _originCircle;
	
	// Use this for initialization
	private void Awake () {
		
	}
	
	void Start () {
		
		_meteoriteSwarmScript = transform.GetComponent<MeteoriteSwarm>();
		
		transform.gameObject.AddComponent<SphereCollider>();
		
		// Direction stuff
		_directionController = (GameObject) Instantiate(Resources.Load("Editor/MeteoriteSwarmDirection"));
		
		MeteoriteSwarm meteoriteSwarmScript = transform.GetComponent<MeteoriteSwarm>();
		
		// The stored direction becomes the handle's offset, so its length sets how far away the
		// handle starts.
		_positionOffset = meteoriteSwarmScript.model.meteoriteDirection;
		
		// Placed in world space first and then parented, so the offset is kept.
		_directionController.transform.position = transform.position + _positionOffset;
		_directionController.transform.parent = transform;
		
		Material lineMat = (Material) Resources.Load("Editor/MeteoriteSwarmDirectionLine");
		// The two points are captured now; refreshLine replaces them as the handle moves.
		_line = new VectorLine("direction", new Vector3[]{transform.position, _directionController.transform.position}, Color.red, lineMat, 20.0f);
		_line.textureScale = 2.0f;
		_line.Draw3DAuto();
		
		//radius origin
		drawOrigin(0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		// Normalized, so a handle placed far away still gives a unit direction.
		_meteoriteSwarmScript.model.meteoriteDirection = (_directionController.transform.position - transform.position).normalized;
		refreshLine();
	}
	
	private void refreshLine () {
		// _line is null once testLevel has destroyed it, so refreshing stops at that point.
		if(_line != null) {

			Vector3[] lineArray = new Vector3[2] {transform.position, _directionController.transform.position};
			_line.points3 = lineArray;

		}	
	}

	public void testLevel () {
		VectorLine.Destroy(ref _line);
		VectorLine.Destroy(ref _originCircle);
	}
	
	public void drawOrigin (float radius) {
		float vectorLineWidth = 2.0f;
		
		// Sixty points give the resolution of the circle.
		_originCircle = new VectorLine("Origin", new Vector3[60], null, vectorLineWidth, LineType.Continuous);
		// The circle is centred at local zero in the XY plane; drawTransform makes it follow the
		// swarm.
		_originCircle.MakeCircle(Vector3.zero, Vector3.forward, radius);
		_originCircle.joins = Joins.Weld;
		_originCircle.Draw3DAuto();
		
		_originCircle.drawTransform = transform;
	}
	
	void levelLoad () {
		// Tears down the editor lines the same way testLevel does.
		testLevel();
	}
}
