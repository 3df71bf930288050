/*
 * Runs the game as a state machine stepped from Update: an intro that views a generated forest
 * through a camera, then chapters that spawn the player, show text in timed phases and move to the
 * next level once enough phases pass. SpawnNewLevel lays the forest as square rings of tiles
 * around the origin, stores spawned tiles, lights, player and camera in AllGameObjects for
 * DestroyLevel to clear, and sets StartPos for the camera and player. OnGUI advances GamePhase up
 * to MaxGameOnPhase, which GroundLightController raises as the player reaches lights. Escape
 * returns to the intro, or quits from the intro and at the final chapter's end.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    #region Vars

	/// <summary>
	/// Update checks the states with separate ifs in declaration order, so one frame can pass
	/// through several: StartIntro goes straight into PlayIntro, StopIntro through Start to GameOn,
	/// and LevelUp to WaitLevelUp.
	/// </summary>
	public enum GameState {StartIntro, PlayIntro, StopIntro, Start, GameOn, LevelUp, WaitLevelUp, Death, WaitDeath};

	/// <summary>
	/// Size of AllGameObjects; slot 0 is never filled because the counter is incremented before
	/// each store, and the ground spawners skip storing once the counter reaches this value.
	/// </summary>
	private const int MaxNumberOfGameObjects = 2000;
	private const int MaxLevel = 4;

	public GameState MyGameState;

	private float TimeNextAction;
	private float TimeNextRandomNoise;

	/// <summary>
	/// Current text phase; advanced by PlayIntro or GameOnGUIText, reset to 0 at each intro and
	/// level start, and read by Update and BeatController.
	/// </summary>
	public int GamePhase;
	private int MaxIntroPhase;
	/// <summary>
	/// Ceiling for GamePhase during play: 4 at the start of chapters 1 to 3 and 12 in the last,
	/// plus 2 for each light GroundLightController reports reached.
	/// </summary>
	public int MaxGameOnPhase;

	public Transform GroundEmpty;
	public Transform GroundEmptyLight;
	
	public Transform GroundTree;
	
	public Transform ThePlayer;
	public Transform IntroCamera;
	public Transform RandomNoise;
	
	public GUIStyle CustomGUIStyle;
	public GUIStyle BigCustomGUIStyle;

	public bool Godmode;
	public bool GodmodeSwitchable;
	
	/// <summary>
	/// Index of the last filled AllGameObjects slot; pre-incremented on each spawn.
	/// </summary>
	private int NumberOfGameObjects;
	public int Level;
	
	private Vector3 TempPos;
	/// <summary>
	/// Player start, picked by SpawnNewLevel on its second outermost ring and used for both the
	/// intro camera and the player.
	/// </summary>
	private Vector3 StartPos;
	private int ObjectNr;
	private int TempX;
	private int TempZ;
	private int RandomNumber;
	
	private int Step;
	private int MaxStep;
	private float StepSizeX;
	private float StepSizeY;
	private float StepSizeZ;
	
	private Rect GuiRect;

	/// <summary>
	/// Side of the current ring, judged by the comparisons in SpawnNewLevel: 0 is x = +Step, 1 is z
	/// = +Step, 2 is x = -Step, 3 is z = -Step.
	/// </summary>
	private int ExtraDirection;
	private int ExtraPos;
	/// <summary>
	/// Sides used by the last even (tree) ring and the last odd (gap) ring; each new side is
	/// rerolled until it differs from both.
	/// </summary>
	private int LastExtraDirectionTree;
	private int LastExtraDirectionFree;

	private bool SetExtraHere;
	private bool SetPlayerHere;

	private int PlayerDirection;
	private int PlayerPos;

	/// <summary>
	/// AllGameObjects index of the intro camera, so StopIntro can destroy just that object.
	/// </summary>
	private int ObjectNrIntroCamera;

	private GameObject[] AllGameObjects;
	private Transform SpawnedTransform;
	private Quaternion SpawnRotation;
    #endregion Vars
	
	
	void Awake()
	{
        Screen.showCursor = false;
        Godmode = false; GodmodeSwitchable = false;
	}

	// Use this for initialization
	void Start () {
		Level = 1;
		AllGameObjects = new GameObject[MaxNumberOfGameObjects];
		
		MyGameState = GameState.StartIntro;
	}
	
	// Update is called once per frame
	void Update () {


		// InitializeIntro rebuilds the forest for the current Level, which returning to the intro
		// does not reset.
		if(MyGameState == GameState.StartIntro) {InitializeIntro(); MyGameState = GameState.PlayIntro;}

		if(MyGameState == GameState.PlayIntro) 
		{
			PlayIntro();
			QuitApplicationOnEscape();
		}

		if(MyGameState == GameState.StopIntro)
		{
			// Only the camera is removed; the forest built for the intro stays and becomes the
			// playing level.
			if(AllGameObjects[ObjectNrIntroCamera] != null){ Destroy(AllGameObjects[ObjectNrIntroCamera]); }
			
			MyGameState = GameState.Start;
		}

		if(MyGameState == GameState.Start) 
		{
			// No forest is built here; the layout from InitializeIntro or GoToNextLevel is reused
			// and only the player is placed at StartPos.
			InitializeLevel();
			
			GamePhase = 0;
			
			// The last chapter opens all 12 phases at once, so its text runs on timers alone;
			// other chapters start at 4 and need lights to go further.
			if(Level == MaxLevel) { MaxGameOnPhase = 12; }
			else { MaxGameOnPhase = 4; }
			
			MyGameState = GameState.GameOn;

			// GamePhase was just set to 0, so the chapter title (phase 1) always appears 0.5 s
			// later.
			if(GamePhase == 0) { TimeNextAction = Time.time + 0.5f; }
			TimeNextRandomNoise = Time.time + 45f;
		}
		if(MyGameState == GameState.GameOn) 
		{
			// Estado el juego, /GameOn ///////////////////////////////////////
			
			if(Level == 1 && GamePhase == 8) {MyGameState = GameState.LevelUp; TimeNextAction = Time.time + 4f;}
			// Thresholds follow the light count: level 1 has lit gaps on rings 3 and 5, so 4 + 2 *
			// 2 = 8; level 2 has three, giving 10; level 3 reaches 12 after four of its five.
			if(Level == 2 && GamePhase == 10) {MyGameState = GameState.LevelUp; TimeNextAction = Time.time + 4f;}
			if(Level == 3 && GamePhase == 12) {MyGameState = GameState.LevelUp; TimeNextAction = Time.time + 4f;}
			// After the last chapter's final phase Escape quits; otherwise it returns to the
			// intro.
			if(Level == MaxLevel && GamePhase >= 12) {QuitApplicationOnEscape();} else {IntroOnEscape();}

			if(Time.time >= TimeNextRandomNoise)
			{
				TimeNextRandomNoise = Time.time + 45f;
				
				// Builds a random integer offset per axis with a random sign, 2 units up; e.g. a
				// roll of 7 followed by a sign roll of 0 gives x = -7.
				RandomNumber = Mathf.FloorToInt( Random.value * 20);
				TempPos.x = RandomNumber;
				
				RandomNumber = Mathf.FloorToInt( Random.value * 2);
				if(RandomNumber == 0) {TempPos.x = TempPos.x * -1;}
				
				TempPos.y = 2 ;
				
				RandomNumber = Mathf.FloorToInt( Random.value * 20);
				TempPos.z = RandomNumber;
				
				RandomNumber = Mathf.FloorToInt( Random.value * 2);
				if(RandomNumber == 0) {TempPos.z = TempPos.z * -1;}

				// The noise object is not stored in AllGameObjects, so DestroyLevel does not
				// remove it.
				Instantiate (RandomNoise, TempPos, SpawnRotation);
			}
			
		}
		if(MyGameState == GameState.LevelUp) {MyGameState = GameState.WaitLevelUp;}
		
		if(MyGameState == GameState.WaitLevelUp) 
		{
			if(Time.time >= TimeNextAction) 
			{
				// The Start branch is checked earlier in Update, so the player is placed on the
				// next frame.
				GoToNextLevel(); MyGameState = GameState.Start;
			}
			IntroOnEscape();
		}
		
		// Rebuilds the forest at once and returns to GameOn; GamePhase and MaxGameOnPhase keep
		// their values.
		if(MyGameState == GameState.Death) {RestartLevel(); MyGameState = GameState.GameOn;}
		
		if(MyGameState == GameState.WaitDeath) 
		{
			IntroOnEscape();
		}


	}
	
	/// <summary>
	/// Spawns the player at StartPos and then zeroes TempPos; StartPos must already have been set
	/// by SpawnNewLevel.
	/// </summary>
	public void InitializeLevel()
	{
		TempPos = StartPos;
		
		SpawnThePlayer();
		
		TempPos.x = 0f;
		TempPos.y = 0f;
		TempPos.z = 0f;
	}
	
	private void SpawnThePlayer()
	{
		SpawnRotation = Quaternion.Euler(0,0,0);
		
		// Lifts the spawn 1.475 above the tile, whose y is 0.
		TempPos.y = TempPos.y + 1.475f;
		
		SpawnedTransform = Instantiate(ThePlayer,TempPos,SpawnRotation) as Transform;
		NumberOfGameObjects++;
		// Stored so that DestroyLevel removes the player together with the forest.
		AllGameObjects[NumberOfGameObjects] = SpawnedTransform.gameObject;
	}
	
	public void DestroyLevel()
	{
		// Starts at 1 because slot 0 is never used; entries are not cleared, but destroyed Unity
		// objects compare equal to null, and new spawns overwrite slots from 1 upward.
		ObjectNr = 1;
		while(ObjectNr < MaxNumberOfGameObjects)
		{
				if(AllGameObjects[ObjectNr] != null){Destroy(AllGameObjects[ObjectNr]);}
				ObjectNr++;
		}
	
		NumberOfGameObjects = 0;
	}
	
	/// <summary>
	/// Builds rings Step = 1..MaxStep around the origin; ring k covers every grid cell with |x| or
	/// |z| equal to k, so it has 8k tiles and the origin cell gets none. Odd rings are tree walls
	/// with one gap of open ground, lit when k &gt; 1 and absent on the outermost ring. Even rings
	/// are open ground with one tree in them. Example: level 1 has rings 1..7, 224 tiles, with lit
	/// gaps on rings 3 and 5.
	/// </summary>
	private void SpawnNewLevel()
	{
		SpawnRotation = Quaternion.Euler(0,0,0);
		
		// Both start at 0, so ring 1's gap is never on side 0.
		LastExtraDirectionFree = 0;
		LastExtraDirectionTree = 0;
		
		Step = 1;
		// Level		1	2	3	4
		//   MaxStep	 7   9  13  7
		if(Level == 1) { MaxStep = 7; } // 7
		if(Level == 2) { MaxStep = 9; } //9
		if(Level == 3) { MaxStep = 13; } // 13
		// Every MaxStep is odd, so the outermost ring is a closed tree wall and ring MaxStep - 1,
		// where the player starts, is an even open ring.
		if(Level == 4) { MaxStep = 7; } // 7
		
		// Tiles are 20 units apart on X and Z.
		StepSizeX = 20;
		StepSizeY = 0;
		StepSizeZ = 20;
		
		while(Step <= MaxStep)
		{
			// Even ring: open ground with one tree.
			if(Step % 2 == 0)
			{
				// Ground Tree
				
				// Extra Direction - Tree
				ExtraDirection = LastExtraDirectionTree;
				// The tree is never on the previous tree side or on the side where the ring just
				// inside has its gap.
				while(ExtraDirection == LastExtraDirectionTree || ExtraDirection == LastExtraDirectionFree)
				{
					ExtraDirection = Mathf.FloorToInt( Random.value * 4 );
				}
				LastExtraDirectionTree = ExtraDirection;
				
				// ExtraPos normally runs from -(Step-1) to Step-1 along the side; e.g. Step 4
				// gives 0..3 with a random sign, so it normally avoids the corners.
				ExtraPos = Mathf.FloorToInt(Random.value * Step);
				RandomNumber = Mathf.FloorToInt( Random.value * 2);
				if(RandomNumber == 0) {ExtraPos = ExtraPos * -1;}
				
				// On the second outermost ring, the start side differs from the inner ring's gap
				// side, and the start position differs from this ring's tree.
				if(Step == MaxStep - 1) // directions
				{
					PlayerDirection = Mathf.FloorToInt( Random.value * 4 );
					while(PlayerDirection == LastExtraDirectionFree) { PlayerDirection = Mathf.FloorToInt( Random.value * 4 ); }
					
					PlayerPos = ExtraPos;
					// Seeded with ExtraPos so that the loop runs at least once.
					while(PlayerPos == ExtraPos)
					{
						PlayerPos = Mathf.FloorToInt(Random.value * Step);
						RandomNumber = Mathf.FloorToInt( Random.value * 2);
						if(RandomNumber == 0) {PlayerPos = PlayerPos * -1;}
					}
				} // directions
			}
			else
			{
				// Ground Empty
				
				// Extra Direction - Free
				ExtraDirection = LastExtraDirectionFree;
				// Odd ring: a tree wall with one gap, chosen by the same side rule as the even
				// case.
				while(ExtraDirection == LastExtraDirectionFree || ExtraDirection == LastExtraDirectionTree)
				{
					ExtraDirection = Mathf.FloorToInt( Random.value * 4 );
				}
				LastExtraDirectionFree = ExtraDirection;
				
				ExtraPos = Mathf.FloorToInt(Random.value * Step);
				RandomNumber = Mathf.FloorToInt( Random.value * 2);
				if(RandomNumber == 0) {ExtraPos = ExtraPos * -1;}
			}
			
			
			// Walks the whole square from -Step to Step, but only border cells pass the side tests
			// below.
			TempX = Step * -1;
			while(TempX <= Step)
			{
				TempZ = Step * -1;
				while(TempZ <= Step)
				{
					// Cells on the ±X sides, corners included; corners never reach the ±Z branch.
					if(TempX == Step || TempX == Step * -1) // lados de Z
					{
						TempPos.x = TempX * StepSizeX;
						TempPos.y = 0;
						TempPos.z = TempZ * StepSizeZ;
						
						SetExtraHere = false;
						SetPlayerHere = false;
						
						if(Step % 2 == 0) // Paso par Tree
						{
							if(TempX == Step && ExtraDirection == 0 || TempX == Step * -1 && ExtraDirection == 2) { SetExtraHere = true; }
							if(TempX == Step && PlayerDirection == 0 || TempX == Step * -1 && PlayerDirection == 2) { SetPlayerHere = true; }
							
							if(TempZ == ExtraPos && SetExtraHere) { SpawnGroundTrees(); }
							else
							{
								SpawnGroundEmpty();
								
								// StartPos is set only in this open-ground branch, so a tree cell
								// can never become the start.
								if(Step == MaxStep - 1 && TempZ == PlayerPos && SetPlayerHere) { StartPos = TempPos; }
							}
						}
						else // Paso impar Empty
						{
							// SetExtraHere stays false on the outermost ring, so that ring is a
							// closed wall.
							if(TempX == Step && ExtraDirection == 0 || TempX == Step * -1 && ExtraDirection == 2)
                            { 
                                //el punto final
                                if(Step < MaxStep) { SetExtraHere = true; }
							}
							//Set final point, first empty light
							if(TempZ == ExtraPos && SetExtraHere)
							{
								// Ring 1's gap gets plain ground; every other gap carries a light,
								// which GroundLightController turns into two more phases.
								if(Step > 1)
                                {
									SpawnGroundEmptyLight();
								}
								else
								{
									//no encender la luz del final
									SpawnGroundEmpty();
								}
							}
							else
							{ SpawnGroundTrees(); }
						}
					}
					else if(TempZ == Step || TempZ == Step * -1) // lados de X
					{
						TempPos.x = TempX * StepSizeX;
						TempPos.y = 0;
						TempPos.z = TempZ * StepSizeZ;
						
						SetExtraHere = false;
						SetPlayerHere = false;
						
						if(Step % 2 == 0) // Paso par Tree
						{
							// Same rules for the ±Z sides using sides 1 and 3, matching on x
							// instead of z.
							if(TempZ == Step && ExtraDirection == 1 || TempZ == Step * -1 && ExtraDirection == 3) { SetExtraHere = true; }
							if(TempZ == Step && PlayerDirection == 1 || TempZ == Step * -1 && PlayerDirection == 3) { SetPlayerHere = true; }
							
							if(TempX == ExtraPos && SetExtraHere) { SpawnGroundTrees(); }
							else
							{
								SpawnGroundEmpty();
								
								if(Step == MaxStep - 1 && TempX == PlayerPos && SetPlayerHere) { StartPos = TempPos; }
							}
						}
						else // Paso impar Empty
						{
							if(TempZ == Step && ExtraDirection == 1 || TempZ == Step * -1 && ExtraDirection == 3)
                            { 
                                if(Step < MaxStep) { SetExtraHere = true; }
                            }
							//Set final point, first empty light
							if(TempX == ExtraPos && SetExtraHere)
							{
								if(Step > 1)
                                {
									SpawnGroundEmptyLight();
								}
								else
								{
									//no encender la luz del final
									SpawnGroundEmpty();
								}
							}
							else
							{ SpawnGroundTrees(); }
						}
					}
					TempZ++;
				}
				TempX++;
			}
			Step++;
		}
	}
	
	/// <summary>
	/// The counter rises on every spawn, but the object is stored only while the counter is below
	/// MaxNumberOfGameObjects.
	/// </summary>
	private void SpawnGroundEmpty()
	{
		SpawnedTransform = Instantiate(GroundEmpty,TempPos,SpawnRotation) as Transform;
		NumberOfGameObjects++;
		if(NumberOfGameObjects < MaxNumberOfGameObjects)
		{
			AllGameObjects[NumberOfGameObjects] = SpawnedTransform.gameObject;
		}
	}
	
	private void SpawnGroundEmptyLight()
	{
		SpawnGroundEmpty();
		
		// The light sits 2 units above the ground tile spawned just before it, and takes a second
		// slot.
		TempPos.y = 2;
		SpawnedTransform = Instantiate(GroundEmptyLight,TempPos,SpawnRotation) as Transform;
		NumberOfGameObjects++;
		if(NumberOfGameObjects < MaxNumberOfGameObjects)
		{
			AllGameObjects[NumberOfGameObjects] = SpawnedTransform.gameObject;
		}
	}
	
	private void SpawnGroundTrees()
	{
		SpawnedTransform = Instantiate(GroundTree,TempPos,SpawnRotation) as Transform;
		NumberOfGameObjects++;
		if(NumberOfGameObjects < MaxNumberOfGameObjects)
		{
			AllGameObjects[NumberOfGameObjects] = SpawnedTransform.gameObject;
		}
	}
	
	/// <summary>
	/// Clears everything, builds a fresh random forest for the same Level, then spawns the player;
	/// InitializeLevel must come last because it reads the new StartPos.
	/// </summary>
	public void RestartLevel()
	{
		DestroyLevel();
		SpawnNewLevel();
		InitializeLevel();
	}
	
	/// <summary>
	/// Builds the next level's forest without placing the player; the Start state does that.
	/// </summary>
	public void GoToNextLevel()
	{
		DestroyLevel();
		
		if(Level < MaxLevel) {Level++;}
		
		SpawnNewLevel();
	}
	
	private void IntroOnEscape()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) { MyGameState = GameState.StartIntro; }
	}
	
	private void QuitApplicationOnEscape()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) { Application.Quit(); }
	}
	
    /// <summary>
    /// Unity calls OnGUI for each GUI event, which can happen several times a frame, so phase
    /// advancing in GameOnGUIText is tied to these calls; text is drawn during GameOn and the
    /// level-up wait.
    /// </summary>
    private void OnGUI()
    {
		if(Godmode)
		{
			GuiRect.x =   2f;
			GuiRect.y =   2f;

			GuiRect.width = 100;
			GuiRect.height = 30;
			GUI.Label(GuiRect,"GODMODE !!",CustomGUIStyle);
		}
		
		if(MyGameState == GameState.GameOn || MyGameState == GameState.LevelUp || MyGameState == GameState.WaitLevelUp)
		{
			GameOnGUIText();
		}
		
		if(MyGameState == GameState.PlayIntro)
		{
			IntroGUIText();
		}
	}
	
	private void GameOnGUIText()
	{
		// A phase advances once its delay has passed and it is below the cap. Phases without their
		// own delay (e.g. 4 and 6 in chapter 1) keep the expired time, so they pass on the next
		// call once the cap allows. Trace for chapter 1: the title shows for 5 s, a blank for 3 s,
		// the first lines for 7 s, then phase 4 waits at cap 4 until a light raises it to 6.
		if(Time.time >= TimeNextAction && GamePhase < MaxGameOnPhase )
		{
			GamePhase++;
			
			if(Level == 1)
			{
				if(GamePhase == 1) { TimeNextAction = Time.time + 5f; }
				if(GamePhase == 2) { TimeNextAction = Time.time + 3f; }
				if(GamePhase == 3) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 5) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 7) { TimeNextAction = Time.time + 7f; }
			}
			
			if(Level == 2)
			{
				if(GamePhase == 1) { TimeNextAction = Time.time + 5f; }
				if(GamePhase == 2) { TimeNextAction = Time.time + 3f; }
				if(GamePhase == 3) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 5) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 7) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 9) { TimeNextAction = Time.time + 7f; }
			}
			
			if(Level == 3)
			{
				if(GamePhase == 1) { TimeNextAction = Time.time + 5f; }
				if(GamePhase == 2) { TimeNextAction = Time.time + 3f; }
				if(GamePhase == 3) { TimeNextAction = Time.time + 7f; }
				if(GamePhase == 5) {TimeNextAction = Time.time + 12f; }
				if(GamePhase == 7) {TimeNextAction = Time.time + 12f; }
				if(GamePhase == 9) {TimeNextAction = Time.time + 12f; }
				if(GamePhase == 11) {TimeNextAction = Time.time + 12f; }
			}
			
			if(Level == 4)
			{
				if(GamePhase == 1) { TimeNextAction = Time.time + 5f; }
				if(GamePhase == 2) { TimeNextAction = Time.time + 3f; }
				if(GamePhase == 3) {TimeNextAction = Time.time + 10f; }
				if(GamePhase == 4) { TimeNextAction = Time.time + 5f; }
				if(GamePhase == 5) { TimeNextAction = Time.time + 1f; }
				if(GamePhase == 6) { TimeNextAction = Time.time + 1f; }
				if(GamePhase == 7) { TimeNextAction = Time.time + 1f; }
				if(GamePhase == 8) { TimeNextAction = Time.time + 1f; }
				if(GamePhase == 9) {TimeNextAction = Time.time + 0.25f; }
				if(GamePhase == 10) {TimeNextAction = Time.time + 0.25f; }
				if(GamePhase == 11) {TimeNextAction = Time.time + 0.25f; }
				if(GamePhase == 12) {TimeNextAction = Time.time + 0.25f; }
			}
		}
		
		// Text appears only on odd phases; even phases leave the screen blank.
		if(Level == 1)
		{
			if(GamePhase == 1) {DisplayBigGUIText_TopBottom("Chapter 1","Awakening   ");}
			if(GamePhase == 3) {DisplayGUIText_Center(  " Where am I ?","What is this place ?", " A forest ?");}
			if(GamePhase == 5) {DisplayGUIText_Center("What are those lights ?","    Where ...","Where do they come from ?");}
			if(GamePhase == 7) {DisplayGUIText_Center(" I think I saw something ...", " What was that ?","What is going on here ?!?");}
		}
		
		if(Level == 2)
		{
			if(GamePhase == 1) {DisplayBigGUIText_TopBottom("Chapter 2","A strange feeling ...");}
			if(GamePhase == 3) {DisplayGUIText_Center("  Where am I ?", "I think I know this place !","   I've been here before ...");}
			if(GamePhase == 5) {DisplayGUIText_Center("    These lights ...", "Coming from out of nowhere !","  What does that mean ?");}
			if(GamePhase == 7) {DisplayGUIText_Center( "I don't want to be here anymore !", "   Where am I going ?"," How do I get out of here ?");}
			if(GamePhase == 9) {DisplayGUIText_Center( "   Wait ! Now I remember !", "There is this old story of a cursed forest ...", "   But it can't be true ...");}
		}
		
		if(Level == 3)
		{
			if(GamePhase == 1) {DisplayBigGUIText_TopBottom("Chapter 3","An old story  ");}
			if(GamePhase == 3) {DisplayGUIText_Center(  "  Where am ... ?",  "   What ?!?", " Oh no not again !!!");}
			if(GamePhase == 5) {DisplayGUIText_Center( " I heard about the forest when I was just a Kid .", "One of those stories they tell children to scare them .", "   To keep them away from dark woods ...");}
			if(GamePhase == 7) {DisplayGUIText_Center("I guess I had forgotten all about it .", "Now it all comes back to me somehow .", "They called it the nightmare forest .");}
			if(GamePhase == 9) {DisplayGUIText_Center("     They said the forest itself was alive .", "            And ... EVIL !", "They said you would start seeing it in your dreams .");}
			if(GamePhase == 11) {DisplayGUIText_Center("Each dream will get longer and more terrifying,", " starting over and over again without end !", "   I'm just glad I am not dreaming this ...");}
		}
		
		if(Level == 4)
		{
			if(GamePhase == 1) {DisplayBigGUIText_TopBottom("Chapter 1","Awakening   ");}
			if(GamePhase == 3) {DisplayGUIText_Center(  "  Huh ... ?",  "   Oh ...", "Am I ... dreaming ?");}
			
		}
	}
	
	/// <summary>
	/// Builds a fresh forest and places the intro camera 1.48 above StartPos; the player is spawned
	/// only after the intro ends.
	/// </summary>
	private void InitializeIntro()
	{
		DestroyLevel();
		NumberOfGameObjects = 0;
		SpawnNewLevel();
		
		SpawnRotation = Quaternion.Euler(0,0,0);
		TempPos = StartPos;
		TempPos.y = TempPos.y + 1.48f ;
		SpawnedTransform = Instantiate(IntroCamera,TempPos,SpawnRotation) as Transform;
		NumberOfGameObjects++;
		AllGameObjects[NumberOfGameObjects] = SpawnedTransform.gameObject;
		ObjectNrIntroCamera = NumberOfGameObjects;
		
		GamePhase = 0;
		
		// The intro has one phase, reached 0.5 s in, which shows the title screen.
		MaxIntroPhase = 1;

        if (GamePhase == 0) { TimeNextAction = Time.time + 0.5f; }
	}
	
	private void PlayIntro()
	{
		// Fire1 ends the intro at any time, even before the title appears.
		if(Input.GetButton("Fire1")) { MyGameState = GameState.StopIntro; }
		
		if(Time.time >= TimeNextAction && GamePhase < MaxIntroPhase ) { GamePhase++; }
	}

	private void IntroGUIText()
	{
		if(GamePhase == 1) 
		{
			DisplayBigGUIText_TopBottom("The Forest","A Game By M. Bridenix");
			DisplayGUIText_TopBottom("GALNOMEX on Helloween 2012","Press [Left Mouse Button] to Play, [ESC] to Quit");
		}
	}
	
	/// <summary>
	/// Widths scale with text length at 28 px per character. The top line sits at (115, 115) and
	/// the bottom line is placed 30 px per character left of the screen edge; e.g. "Awakening   "
	/// (12 chars) gives width 336 at x = Screen.width - 360, 200 px above the bottom.
	/// </summary>
	private void DisplayBigGUIText_TopBottom(string TextTop,string TextBottom)
	{
		GuiRect.width = TextTop.Length * 28;
		GuiRect.height = 75;
		GuiRect.x = 115;
		GuiRect.y = 115;
		GUI.Label(GuiRect,TextTop,BigCustomGUIStyle);
		
		GuiRect.width = TextBottom.Length * 28;
		GuiRect.height = 75;
		GuiRect.x = Screen.width - TextBottom.Length * 30;
		GuiRect.y = Screen.height - 200;
		GUI.Label(GuiRect,TextBottom,BigCustomGUIStyle);
	}
	
	private void DisplayGUIText_TopBottom(string TextTop,string TextBottom)
	{
		GuiRect.width = TextTop.Length * 11;
		GuiRect.height = 35;
		GuiRect.x = 50;
		GuiRect.y = 50;
		GUI.Label(GuiRect,TextTop,CustomGUIStyle);
		
		GuiRect.width = TextBottom.Length * 11;
		GuiRect.height = 35;
		GuiRect.x = Screen.width - TextBottom.Length * 11;
		GuiRect.y = Screen.height - 85;
		GUI.Label(GuiRect,TextBottom,CustomGUIStyle);
	}
	
	/// <summary>
	/// Centres three lines by starting each 4 px per character left of the screen middle, in rows
	/// 35 px apart; e.g. a 14-character line starts at Screen.width / 2 - 56.
	/// </summary>
	private void DisplayGUIText_Center(string TextTop,string TextMiddle,string TextBottom)
	{
		GuiRect.width = TextTop.Length * 11;
		GuiRect.height = 35;
		GuiRect.x = Screen.width / 2 - TextTop.Length * 4;
		GuiRect.y = (Screen.height / 2) -35;
		GUI.Label(GuiRect,TextTop,CustomGUIStyle);
		
		GuiRect.width = TextMiddle.Length * 11;
		GuiRect.height = 35;
		GuiRect.x = Screen.width / 2 - TextMiddle.Length * 4;
		GuiRect.y = Screen.height / 2;
		GUI.Label(GuiRect,TextMiddle,CustomGUIStyle);
		
		GuiRect.width = TextBottom.Length * 11;
		GuiRect.height = 35;
		GuiRect.x = Screen.width / 2 - TextBottom.Length * 4;
		GuiRect.y = (Screen.height  / 2) + 35;
		GUI.Label(GuiRect,TextBottom,CustomGUIStyle);
	}
}
