/*
 * Turns the intro camera spawned by GameController toward the world origin, the centre of the
 * generated forest rings.
 */
using UnityEngine;

public class IntroCameraController : MonoBehaviour {
	private GameController MyGameController;
	
	private float PlayVolume;
	private float PlayPitch;
	
	private Vector3 RotateAroundPoint;
	private Vector3 LookAtPoint;
	
	void Awake()
	{
		MyGameController = FindObjectOfType(typeof(GameController)) as GameController;
		
		PlayVolume = 0.5f;
		PlayPitch = 1f;
		
		LookAtPoint.x = 0;
		LookAtPoint.y = 0;
		LookAtPoint.z = 0;
		
		// Set in Awake so the point is ready before Start calls LookAt.
		RotateAroundPoint = LookAtPoint;
	}

	// Use this for initialization
	void Start () 
	{
		transform.LookAt(LookAtPoint);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
	}
}
