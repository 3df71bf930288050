using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: plays the scene, a frame at a time, on typed commands, and prints the
/// screen's labels when they change and each sound played or stopped.
/// </summary>
public static class Program
{
	// Drawn in this order, so a later mark covers an earlier one on the same tile.
	private static readonly (string Name, char Mark, string Kind)[] Marks = {
		("GroundEmpty(Clone)", '.', null), ("GroundTree(Clone)", 'T', null), ("GroundEmptyLight(Clone)", 'L', "light"),
		("RandomNoise(Clone)", 'N', null), ("Heart", 'H', null), ("IntroCamera(Clone)", 'C', "camera"), ("RigidFirstPerson(Clone)", 'P', "player") };

	/// <summary>
	/// What Report printed last, the joined labels and how many entries of Engine.Sounds, so that
	/// each frame prints only what changed.
	/// </summary>
	private static string ShownLabels = "";
	private static int ShownSounds;

	public static void Main()
	{
		Scene.Build();
		string Line;
		while(!Engine.Quitted && (Line = Console.ReadLine()) != null)
		{
			var Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Each word after the first becomes a number, and a word that does not parse becomes
			// NaN, which Command rejects, so "walk a 3" prints the usage line.
			if(Words.Length > 0 && !Command(Words[0], Words.Skip(1).Select(Number).ToArray()))
			{
				Console.WriteLine("? " + Line.Trim() + " (commands: wait S, click, esc, walk X Z [SPEED], map)");
			}
		}
		if(Engine.Quitted) { Console.WriteLine(Stamp() + "quit"); }
	}

	private static float Number(string word)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var Value) ? Value : float.NaN;
	}

	private static bool Command(string name, float[] numbers)
	{
		if(numbers.Any(float.IsNaN)) { return false; }
		switch(name)
		{
			case "wait" when numbers.Length == 1: RunFrames(numbers[0]); return true;
			case "click" when numbers.Length == 0: Engine.Click(); RunFrames(Engine.FrameTime); return true;
			case "esc" when numbers.Length == 0: Engine.Press(KeyCode.Escape); RunFrames(Engine.FrameTime); return true;
			case "map" when numbers.Length == 0: Map(); return true;
			// A speed, when given, must be above zero; without one the player walks at 5 units a
			// second.
			case "walk" when (numbers.Length == 2 || numbers.Length == 3 && numbers[2] > 0):
				Walk(new Vector3(numbers[0], 0, numbers[1]), numbers.Length == 3 ? numbers[2] : 5);
				return true;
		}
		return false;
	}

	private static void RunFrames(float seconds) { Engine.Run(seconds, Report); }

	private static void Report()
	{
		var Labels = string.Join(" | ", Engine.Labels);
		if(Labels != ShownLabels) { Console.WriteLine(Stamp() + "screen: " + (Labels == "" ? "(empty)" : Labels)); }
		ShownLabels = Labels;
		foreach(var Sound in Engine.Sounds.Skip(ShownSounds)) { Console.WriteLine(Stamp() + "sound: " + Sound.Sound); }
		ShownSounds = Engine.Sounds.Count;
	}

	/// <summary>The time of the frame just run.</summary>
	private static string Stamp()
	{
		// RunFrame has already counted the frame, so one is taken off: after the first frame this
		// prints [  0.00], and after the fiftieth [  0.98].
		return string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}] ", (Engine.Frames - 1) * Engine.FrameTime);
	}

	/// <summary>Stands in for the first-person controller: walks the player straight there.</summary>
	private static void Walk(Vector3 target, float speed)
	{
		var Player = GameObject.Find("RigidFirstPerson(Clone)");
		if(Player == null) { Console.WriteLine("there is no player to walk"); return; }
		var Body = Player.GetComponent<Rigidbody>();
		target.y = Player.transform.position.y;
		// Stops once the target is within one frame's travel (0.1 units at the default speed of
		// 5), or when the player is gone or the game has quit; setting the position below then
		// closes the rest of the gap.
		while(Player != null && !Engine.Quitted && (target - Player.transform.position).magnitude > speed * Engine.FrameTime)
		{
			var Way = target - Player.transform.position;
			Body.velocity = Way * (speed / Way.magnitude);
			RunFrames(Engine.FrameTime);
		}
		Body.velocity = new Vector3(0, 0, 0);
		if(Player != null) { Player.transform.position = target; }
	}

	/// <summary>Top down, north (+z) up, one character a 20-unit tile.</summary>
	private static void Map()
	{
		var Shown = Marks.SelectMany(m => Engine.Objects.Where(g => g.name == m.Name).Select(g => (Object: g, Mark: m))).ToList();
		int Size = Shown.Max(s => Math.Max(Math.Abs(Tile(s.Object.transform.position.x)), Math.Abs(Tile(s.Object.transform.position.z))));
		var Rows = Enumerable.Range(0, 2 * Size + 1).Select(r => new string(' ', 2 * Size + 1).ToCharArray()).ToArray();
		// Rows count down from +z so that north is up: with Size 7, an object at x -20, z 40 lands
		// in row 5, column 6.
		foreach(var s in Shown) { Rows[Size - Tile(s.Object.transform.position.z)][Size + Tile(s.Object.transform.position.x)] = s.Mark.Mark; }
		foreach(var Row in Rows) { Console.WriteLine(new string(Row)); }
		foreach(var s in Shown.Where(s => s.Mark.Kind != null))
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at x {1:0.##}, z {2:0.##}", s.Mark.Kind, s.Object.transform.position.x, s.Object.transform.position.z));
		}
	}

	/// <summary>
	/// Math.Round rounds halves to even, so 10 units gives tile 0 and 30 units gives tile 2.
	/// </summary>
	private static int Tile(float units) { return (int)Math.Round(units / 20); }
}
