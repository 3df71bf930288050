/*
 * Resets the engine and builds the scene in code, then returns the GameController so the host and
 * the tests can read and set its state. Objects made by Engine.Prefab are not live, so they take
 * part in frames only through the clones the game makes of them. Objects made with new GameObject
 * are live at once.
 */
using UnityEngine;

/// <summary>
/// The game's scene, built in code since engine scenes are not written: the GameController with
/// its styles and prefabs, the beat, the heart and the two audio objects. Tiles are blank.
/// </summary>
public static class Scene
{
	public static GameController Build()
	{
		Engine.Reset();
		var Game = new GameObject("GameController").AddComponent<GameController>();
		Game.CustomGUIStyle = new GUIStyle();
		Game.BigCustomGUIStyle = new GUIStyle();
		Game.GroundEmpty = Engine.Prefab("GroundEmpty").transform;
		Game.GroundTree = Engine.Prefab("GroundTree").transform;
		Game.RandomNoise = Engine.Prefab("RandomNoise").transform;
		Game.IntroCamera = Engine.Prefab("IntroCamera").AddComponent<IntroCameraController>().transform;

		var GroundLight = Engine.Prefab("GroundEmptyLight");
		GroundLight.AddComponent<Light>();
		// With the player's collider at the default radius of 0.5, the light fires OnTriggerEnter
		// once the player comes within 3.5 units of it.
		var Trigger = GroundLight.AddComponent<Collider>();
		Trigger.isTrigger = true;
		Trigger.radius = 3;
		GroundLight.AddComponent<GroundLightController>();
		Game.GroundEmptyLight = GroundLight.transform;

		var Player = Engine.Prefab("RigidFirstPerson");
		Player.AddComponent<Rigidbody>();
		Player.AddComponent<Collider>();
		var Feet = Engine.Prefab("Footsteps");
		// As a child, Footsteps is cloned along with the player, and its step clips go with it
		// because cloning copies public fields.
		Feet.transform.parent = Player.transform;
		Feet.AddComponent<AudioSource>();
		var Steps = Feet.AddComponent<FPAudioController>();
		Steps.Clip01_Step00 = new AudioClip { name = "Step00" };
		Steps.Clip02_Step01 = new AudioClip { name = "Step01" };
		Game.ThePlayer = Player.transform;

		var Beat = new GameObject("Beat");
		Beat.AddComponent<AudioSource>();
		Beat.AddComponent<BeatController>();
		var Heart = new GameObject("Heart");
		Heart.transform.position = new Vector3(10, 2, 0);
		Heart.AddComponent<HeartController>();
		new GameObject("AudioAmbience").AddComponent<AudioSource>().gameObject.AddComponent<AudioAmbience>();
		new GameObject("AudioBackMusic").AddComponent<AudioSource>().gameObject.AddComponent<AudioBackMusic>();
		return Game;
	}
}
