/*
 * Stops this object's AudioSource once, when the final chapter (Level 4) reaches GamePhase 5 or
 * later.
 */
using UnityEngine;

public class BeatController : MonoBehaviour {
	private GameController MyGameController;
	private bool AudioPlaying;
	
	void Start () {
		MyGameController = FindObjectOfType(typeof(GameController)) as GameController;
		
		AudioPlaying = true;
		
	}
	
	void Update () {
		if(AudioPlaying && MyGameController.Level == 4 && MyGameController.GamePhase >= 5) { audio.Stop();
		AudioPlaying = false;}
	}
}
