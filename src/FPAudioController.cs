/*
 * Plays footstep sounds while the parent rigidbody moves, alternating two clips at an interval
 * that shortens when moving fast.
 */
using UnityEngine;

public class FPAudioController : MonoBehaviour {
	private GameController MyGameController;

	private float PlayVolume;
	private float TimeNextAction;
	private float GroundSpeed;
	private int StepNr;
	private int StepNrMax;

	public AudioClip Clip01_Step00;
	public AudioClip Clip02_Step01;
	
	void Start () {
		MyGameController = FindObjectOfType(typeof(GameController)) as GameController;

		TimeNextAction = Time.time;

		StepNrMax = 1;
		StepNr = 0;
	}
	
	void Update () {
		// Speed is |vx| + |vz|, not the true vector length; e.g. velocity (3, 0, 4) gives 7, which
		// is above 6 and selects the faster 0.4 s step.
		GroundSpeed = Mathf.Abs(transform.parent.rigidbody.velocity.x) + Mathf.Abs(transform.parent.rigidbody.velocity.z);


		if(GroundSpeed > 0.6f && TimeNextAction <= Time.time)
		{
			PlayVolume = 0.6f;
			audio.volume = PlayVolume;

			if(StepNr == 0) { audio.PlayOneShot(Clip01_Step00); }
			if(StepNr == 1) { audio.PlayOneShot(Clip02_Step01); }

			// StepNr cycles 0, 1, 0, 1, so the two clips alternate.
			if(StepNr < StepNrMax) { StepNr++; } else { StepNr = 0; }
			
			TimeNextAction = Time.time + 0.8f;

			if(GroundSpeed > 6f) { TimeNextAction = Time.time + 0.4f; }
		}

		if(GroundSpeed <= 0.6f)
		{
		}
	}
}
