using System.Linq;
using UnityEngine;
using Xunit;
using State = GameController.GameState;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the example's scene and drives it with the stand-in's input
/// and frames. The forest is random, so positions are read from the scene.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so the scene is rebuilt and the engine reset
	/// before every test.
	/// </summary>
	private readonly GameController Game = Scene.Build();

	private static GameObject Player => GameObject.Find("RigidFirstPerson(Clone)");

	private static GameObject[] Named(string name) { return Engine.Objects.Where(g => g.name == name).ToArray(); }

	private static int Ring(GameObject g)
	{
		// The square ring, in 20-unit tiles, around the origin: a tile at x 40, z -60 is in ring
		// 3.
		return (int)System.Math.Round(System.Math.Max(System.Math.Abs(g.transform.position.x), System.Math.Abs(g.transform.position.z)) / 20);
	}

	private static bool OffCorner(GameObject g) { return System.Math.Abs(g.transform.position.x) != System.Math.Abs(g.transform.position.z); }

	/// <summary>Runs frames until that game time and returns the labels shown then.</summary>
	private static string Until(float seconds)
	{
		// Engine.Run rounds the time left to whole frames: from time 0, Until(0.45f) runs 22
		// frames, because 0.45 × 50 is 22.5 and halves round to even.
		Engine.Run(seconds - Time.time);
		return string.Join("|", Engine.Labels);
	}

	/// <summary>Clicks in the intro, which starts the chapter.</summary>
	private static void Play()
	{
		Engine.Click();
		// The click is held for this one frame only, because RunFrame lets input go at its end.
		Engine.RunFrame();
	}

	private static void AtStartPoint(GameObject g, int rings, float height)
	{
		var Position = g.transform.position;
		var Tile = Assert.Single(Named("GroundEmpty(Clone)"), t => t.transform.position.x == Position.x && t.transform.position.z == Position.z);
		// The start point lies on the second-outermost ring and not on one of its corners.
		Assert.Equal(rings - 1, Ring(Tile));
		Assert.True(OffCorner(Tile));
		Assert.Equal(height, Position.y);
	}

	private static void CheckForest(int rings)
	{
		var Tiles = Engine.Objects.Where(g => g.name.StartsWith("Ground")).ToList();
		Assert.Equal(rings, Tiles.Max(Ring));
		for(int Step = 1; Step <= rings; Step++)
		{
			var InRing = Tiles.Where(g => Ring(g) == Step).ToList();
			var Trees = InRing.Where(g => g.name == "GroundTree(Clone)").ToList();
			var Ground = InRing.Where(g => g.name == "GroundEmpty(Clone)").ToList();
			var Lights = InRing.Where(g => g.name == "GroundEmptyLight(Clone)").ToList();
			// Ring k holds 8k tiles, trees and empty ones together: ring 1 holds 8 and ring 7
			// holds 56.
			Assert.Equal(8 * Step, Trees.Count + Ground.Count);
			// An even ring's one tree, an odd ring's one gap; the outermost ring has no gap.
			var Other = Step % 2 == 0 ? Trees : Ground;
			Assert.Equal(Step == rings ? 0 : 1, Other.Count);
			Assert.All(Other, g => Assert.True(OffCorner(g)));
			// Lights stand only on odd rings other than the first and the outermost, 2 units above
			// that ring's gap: with 7 rings, on rings 3 and 5.
			Assert.Equal(Step % 2 == 1 && Step > 1 && Step < rings ? 1 : 0, Lights.Count);
			Assert.All(Lights, l => Assert.Equal(Other[0].transform.position + new Vector3(0, 2, 0), l.transform.position));
		}
	}

	[Fact]
	public void StartShowsTheTitleAndAClickStartsChapterOne()
	{
		Assert.Equal("", Until(0.45f));
		Assert.StartsWith("The Forest|A Game By M. Bridenix|", Until(0.55f));
		var Camera = GameObject.Find("IntroCamera(Clone)").transform.position;
		Play();
		Assert.Null(GameObject.Find("IntroCamera(Clone)"));
		Assert.Equal(new Vector3(Camera.x, 1.475f, Camera.z), Player.transform.position);
		Assert.Equal("Chapter 1|Awakening   ", Until(1.2f));
	}

	[Fact]
	public void ForestIsBuiltInRingsForEachChapterUpToTheFourth()
	{
		Engine.RunFrame();
		// With 7 rings the tiles number 8 × (1 + … + 7) = 224 = 128 + 96, and rings 3 and 5 carry
		// the two lights.
		Assert.Equal(128, Named("GroundTree(Clone)").Length);
		Assert.Equal(96, Named("GroundEmpty(Clone)").Length);
		Assert.Equal(2, Named("GroundEmptyLight(Clone)").Length);
		foreach(var Rings in new[] { 7, 9, 13, 7, 7 })
		{
			CheckForest(Rings);
			Game.GoToNextLevel();
		}
		Assert.Equal(4, Game.Level);
	}

	[Fact]
	public void ChapterOneTextRunsOnItsTimersThenWaits()
	{
		Play();
		Assert.Equal("", Until(0.45f));
		Assert.Equal("Chapter 1|Awakening   ", Until(0.55f));
		Assert.Equal("Chapter 1|Awakening   ", Until(5.45f));
		Assert.Equal("", Until(5.55f));
		Assert.Equal("", Until(8.45f));
		Assert.Equal(" Where am I ?|What is this place ?| A forest ?", Until(8.55f));
		Assert.Equal(" Where am I ?|What is this place ?| A forest ?", Until(15.45f));
		Assert.Equal("", Until(15.55f));
		Assert.Equal("", Until(60));
		Assert.Equal(4, Game.GamePhase);
	}

	[Fact]
	public void PlayerReachingALightOpensTwoPhasesAndItFades()
	{
		Play();
		var Light = Named("GroundEmptyLight(Clone)")[0];
		Player.transform.position = Light.transform.position;
		Engine.RunFrame();
		Assert.Equal(6, Game.MaxGameOnPhase);
		// The intensity drops from 4 to 3.95 in one frame. The light is expected to last another
		// 75 frames and to be destroyed within 10 more, without opening any further phase.
		Assert.Equal(3.95f, Light.GetComponent<Light>().intensity, 4);
		Engine.Run(1.5f);
		Assert.True(Light != null);
		Engine.Run(0.2f);
		Assert.True(Light == null);
		Assert.Equal(6, Game.MaxGameOnPhase);
	}

	[Fact]
	public void OnlyThePlayerDuringPlayOpensPhases()
	{
		Engine.RunFrame();
		var Lights = Named("GroundEmptyLight(Clone)");
		var Walker = new GameObject("Walker");
		Walker.AddComponent<Rigidbody>();
		Walker.AddComponent<Collider>();
		// The walker has a body and a collider but is not the player, so its light must keep full
		// intensity. The player clone made outside play is expected to use up its light but open
		// no phase.
		Walker.transform.position = Lights[0].transform.position;
		UnityEngine.Object.Instantiate(Game.ThePlayer, Lights[1].transform.position, Quaternion.Euler(0, 0, 0));
		Engine.Run(2);
		Assert.Equal(0, Game.MaxGameOnPhase);
		Assert.Equal(4, Lights[0].GetComponent<Light>().intensity);
		Assert.True(Lights[1] == null);
	}

	[Fact]
	public void BothLightsLeadToChapterTwoFourSecondsAfterPhaseEight()
	{
		Play();
		foreach(var Light in Named("GroundEmptyLight(Clone)"))
		{
			Player.transform.position = Light.transform.position;
			Engine.RunFrame();
		}
		// Phase 7 holds at 29.5 s. The level is still 1 at 33.4 s and is 2 by 33.7 s, and the
		// chapter-two forest then has 9 rings.
		Until(29.5f);
		Assert.Equal(7, Game.GamePhase);
		Until(33.4f);
		Assert.Equal(1, Game.Level);
		Until(33.7f);
		Assert.Equal(2, Game.Level);
		CheckForest(9);
		AtStartPoint(Player, 9, 1.475f);
	}

	[Fact]
	public void LaterChaptersChangeAtTheirOwnPhase()
	{
		Play();
		Game.Level = 2;
		foreach(var (Phase, Next) in new[] { (10, 3), (12, 4) })
		{
			// One phase short of the change the game stays on; at the phase itself, the next
			// chapter comes within 4.1 s.
			Game.GamePhase = Phase - 1;
			Engine.RunFrame();
			Assert.Equal(State.GameOn, Game.MyGameState);
			Game.GamePhase = Phase;
			Engine.Run(4.1f);
			Assert.Equal(Next, Game.Level);
		}
		// In level 4, phase 12 is expected to keep the game on for 5 s.
		Game.GamePhase = 12;
		Engine.Run(5);
		Assert.Equal(State.GameOn, Game.MyGameState);
	}

	[Fact]
	public void EscapeGoesBackToTheIntroAndThereQuits()
	{
		Play();
		Game.Level = 2;
		Engine.Press(KeyCode.Escape);
		// Escape in chapter 2 returns to the intro and rebuilds that chapter's 9-ring forest
		// without a player; a second Escape in the intro quits.
		Assert.StartsWith("The Forest|", Until(1));
		Assert.NotNull(GameObject.Find("IntroCamera(Clone)"));
		Assert.Null(Player);
		CheckForest(9);
		Assert.False(Engine.Quitted);
		Engine.Press(KeyCode.Escape);
		Engine.RunFrame();
		Assert.True(Engine.Quitted);
	}

	[Fact]
	public void EscapeInChapterFourQuitsOnlyFromPhaseTwelve()
	{
		Play();
		Game.Level = 4;
		Game.GamePhase = 11;
		Engine.Press(KeyCode.Escape);
		Engine.RunFrame();
		Assert.Equal(State.StartIntro, Game.MyGameState);
		Play();
		Game.GamePhase = 12;
		Engine.Press(KeyCode.Escape);
		Engine.RunFrame();
		Assert.True(Engine.Quitted);
	}

	[Fact]
	public void FinalChapterRunsItsTwelvePhasesAndStopsTheBeatOnce()
	{
		Engine.RunFrame();
		Game.Level = 4;
		Play();
		Assert.Equal("Chapter 1|Awakening   ", Until(1));
		// The beat is stopped once, between 23.4 and 23.7 s, and nothing else is played or stopped
		// up to 40 s.
		Until(23.4f);
		Assert.Empty(Engine.Sounds);
		Until(23.7f);
		Assert.Equal(new[] { "stop Beat" }, Engine.Sounds.Select(s => s.Sound));
		Until(40);
		Assert.Equal(12, Game.GamePhase);
		Assert.Single(Engine.Sounds);
	}

	[Fact]
	public void WalkingPlaysTheTwoStepsInTurn()
	{
		Play();
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		Engine.Run(2);
		// At 5 units a second northward, two seconds give three steps, alternating between the two
		// clips.
		Assert.Equal(new[] { "play Step00", "play Step01", "play Step00" }, Engine.Sounds.Select(s => s.Sound));
		Assert.Equal(0.6f, GameObject.Find("Footsteps").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void StepsFollowTheGroundSpeedOnly()
	{
		Play();
		foreach(var (Velocity, Gap) in new[] { (new Vector3(0.6f, 0, 0), 0f), (new Vector3(0, -9, 0), 0f), (new Vector3(0.4f, 0, -0.4f), 0.8f), (new Vector3(-4, 0, 3), 0.4f) })
		{
			Engine.Sounds.Clear();
			Player.GetComponent<Rigidbody>().velocity = Velocity;
			Engine.Run(2);
			// A gap of 0 means no step at all, as at 0.6 along x or when falling straight down.
			// Otherwise steps come that many seconds apart: 0.8 at (0.4, 0, -0.4) and 0.4 at (-4,
			// 0, 3).
			Assert.Equal(Gap == 0, Engine.Sounds.Count == 0);
			// Float times may put a step one frame late.
			Assert.All(Engine.Sounds.Skip(1).Zip(Engine.Sounds), s => Assert.InRange(s.First.Time - s.Second.Time, Gap - 0.001f, Gap + 0.021f));
		}
	}

	[Fact]
	public void HeartCirclesItsPointByOneDegreeAStep()
	{
		var Heart = GameObject.Find("Heart").transform;
		// At one degree a frame, 90 frames carry the heart a quarter turn about the point at
		// height 2 above the origin, from x 10, z 0 to x 0, z -10.
		Engine.Run(90 * Engine.FrameTime);
		Assert.Equal(0, Heart.position.x, 3);
		Assert.Equal(2, Heart.position.y, 3);
		Assert.Equal(-10, Heart.position.z, 3);
	}

	[Fact]
	public void IntroCameraStandsAboveTheStartPointFacingTheCentre()
	{
		Engine.Run(2 * Engine.FrameTime);
		var Camera = GameObject.Find("IntroCamera(Clone)");
		// The camera stands over the start point of the first 7-ring forest at height 1.48, and
		// its forward axis points straight at the origin, downward tilt included.
		AtStartPoint(Camera, 7, 1.48f);
		var Facing = Camera.transform.rotation * new Vector3(0, 0, 1);
		var Towards = Camera.transform.position * (-1 / Camera.transform.position.magnitude);
		Assert.Equal(Towards.x, Facing.x, 4);
		Assert.Equal(Towards.y, Facing.y, 4);
		Assert.Equal(Towards.z, Facing.z, 4);
	}

	[Fact]
	public void NoiseAppearsEveryFortyFiveSecondsOfPlay()
	{
		Play();
		Until(44.9f);
		Assert.Empty(Named("RandomNoise(Clone)"));
		Until(45.1f);
		Assert.Single(Named("RandomNoise(Clone)"));
		Until(89.9f);
		Assert.Single(Named("RandomNoise(Clone)"));
		Until(90.1f);
		// Each noise stands at height 2 on whole-number x and z, within 19 units of the origin on
		// both axes; by 90.1 s there are two of them.
		Assert.All(Named("RandomNoise(Clone)"), n =>
		{
			var Position = n.transform.position;
			Assert.Equal(new Vector3(System.MathF.Round(Position.x), 2, System.MathF.Round(Position.z)), Position);
			Assert.InRange(Position.x, -19, 19);
			Assert.InRange(Position.z, -19, 19);
		});
		Assert.Equal(2, Named("RandomNoise(Clone)").Length);
	}

	[Fact]
	public void DeathRebuildsTheForestAndPlayGoesOn()
	{
		Play();
		var Old = Player;
		// Setting Death directly makes the next frame destroy the player and build a new 7-ring
		// forest with one new player at its start point; the chapter text then runs again.
		Game.MyGameState = State.Death;
		Engine.RunFrame();
		Assert.True(Old == null);
		CheckForest(7);
		AtStartPoint(Assert.Single(Named("RigidFirstPerson(Clone)")), 7, 1.475f);
		Assert.Equal("Chapter 1|Awakening   ", Until(0.55f));
	}
}
