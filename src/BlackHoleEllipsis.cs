using UnityEngine;

public class BlackHoleEllipsis : MonoBehaviour {

	//speed
	public float _rotateSpeed;

	//random start rotation (0 to 360)
	public bool _randomStartRotation;

	//set random speed for each individual
	public bool _randomRotationSpeed;
	//range for speed
	public float _minRandomSpeed;
	public float _maxRandomSpeed;

	//rotate on a 2d plane or an ellipsis inside a 2d plane?
	[SerializeField]
	bool _singlePlane = false;

	/// <summary>
	/// With a random start, the turn is about local Z, the same axis the non-single-plane spin
	/// uses.
	/// </summary>
	void Start() {

		if( _randomStartRotation )
			transform.Rotate( 0f, 0f, Random.Range( 0f, 360f ) );

		if( _randomRotationSpeed)
			_rotateSpeed = Random.Range( _minRandomSpeed, _maxRandomSpeed );
	}

	void FixedUpdate() {

		// Single plane spins about local Y with the sign flipped; otherwise it spins about Z.
		if( _singlePlane )
			transform.Rotate( 0f , - _rotateSpeed * Time.deltaTime, 0f );
		else
			transform.Rotate( 0f, 0f, _rotateSpeed * Time.deltaTime );
	}

}
