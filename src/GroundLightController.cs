/*
 * Dims and removes a ground light once the player's collider enters its trigger, and raises
 * GameController's phase cap if this happens during play.
 */
using UnityEngine;

public class GroundLightController : MonoBehaviour {
	private GameController MyGameController;
	
	private bool TurnOff;
	
	void Start () {
		MyGameController = FindObjectOfType(typeof(GameController)) as GameController;

		light.intensity = 4f;
		TurnOff = false;
	}
	
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
		if(TurnOff)
		{
			// Fades by 0.05 per fixed step from 4, so the light is destroyed after 80 steps.
			if(light.intensity > 0) {light.intensity = light.intensity - 0.05f;}
			
			if(light.intensity <= 0) { Destroy(gameObject); }
		}
	}
	
	void OnTriggerEnter(Collider Other)
	{
		if(Other.name == "RigidFirstPerson(Clone)")
		{
			if(!TurnOff && MyGameController != null && MyGameController.MyGameState == GameController.GameState.GameOn)
			{
				// Every light reached while playing opens two more text phases for the chapter, once.
				MyGameController.MaxGameOnPhase = MyGameController.MaxGameOnPhase + 2;
			}
			
			TurnOff = true;
		}
	}
}
