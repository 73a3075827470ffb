/*
 * Base planet component, active in edit mode. It loads three theme colors at Start and, through
 * setSize, applies size to the collider, scale and mass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Planet : MonoBehaviour 
{
	[SerializeField] protected bool planetIsActive;

	protected Color activeColor;
	protected Color activeRingColor;
	protected Color inactiveColor;

	public float size = 5.0f;
	
	void Start () 
	{
		inactiveColor = GameModel.Instance.getColorForKey("planet_a");
		activeColor = GameModel.Instance.getColorForKey("planet_b");
		activeRingColor = GameModel.Instance.getColorForKey("planet_c");
	}

	public virtual void setSize(float newSize)
	{
		size = newSize;
		adjustValues();
	}

	protected virtual void adjustValues()
	{
		// The cast throws if the attached collider is not a sphere.
		SphereCollider sphereCollider = (SphereCollider)transform.collider;
		// Size 5 gives radius 2.5, scale 5 and mass 500.
		sphereCollider.radius = size / 2.0f;

		gameObject.transform.localScale = new Vector3(size, size, size);

		rigidbody.mass = 100.0f * size;

	}

	public virtual void setActive(bool isActive)
	{
		planetIsActive = isActive;
	}

	public bool isActive()
	{
		return planetIsActive;
	}

}
