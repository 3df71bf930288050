/*
 * Orbits this object around (0, 2, 0) about the world up axis, 1 degree per fixed step.
 */
using UnityEngine;

public class HeartController : MonoBehaviour {
	private Vector3 RotateAroundPoint;
	
	void Start () {
		RotateAroundPoint.x = 0f;
      	RotateAroundPoint.y = 2f;
      	RotateAroundPoint.z = 0f;
	}
	
	void Update () {
	}
	
	void FixedUpdate()
	{
		transform.RotateAround (RotateAroundPoint, Vector3.up, 1);
	}
}
