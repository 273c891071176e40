/*
 * Builds the game's level data at startup and serves it by mode and number through a static
 * instance. Start fills three lists of 30 Level objects each (free play, arcade, challenge) and
 * one tutorial level, restoring saved progress from PlayerPrefs for free-play and challenge
 * levels. On the map scene it then gives MapScript the index of the first unsolved free-play
 * level. The order in Start matters because that check reads the solved flags that the free-play
 * setup has just loaded. GetLevel is the read path afterwards, and since the lists are ArrayLists
 * every read casts back to Level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// If more than one Levels component wakes, instance points at whichever Awake ran last.
/// </summary>
public class Levels : MonoBehaviour {
	/// <summary>
	/// Other scripts reach the level data through this reference rather than through a scene
	/// reference.
	/// </summary>
	public static Levels instance;
	
	/// <summary>
	/// Built by SetupTutorialLevel. GetLevel returns it for GameMode.Tutorial whatever level number
	/// is passed.
	/// </summary>
	public Level tutorialLevel;
	/// <summary>
	/// A level's position in this list is its identity. GetLevel maps level 1 to index 0, and the
	/// PlayerPrefs keys use index + 1, so reordering rows would attach saved solved flags to
	/// different levels.
	/// </summary>
	public ArrayList freePlayLevels = new ArrayList();
	/// <summary>
	/// Holds the same 30 rows as freePlayLevels with one extra true argument. No saved progress is
	/// read for these.
	/// </summary>
	public ArrayList arcadeLevels = new ArrayList();
	/// <summary>
	/// Filled in Start by SetupChallengeLevelsFixed. Saved records use keys "ChallengeLevel{n}_…"
	/// with n = index + 1.
	/// </summary>
	public ArrayList challengeLevels = new ArrayList();
	
	/// <summary>
	/// Whichever challenge setup runs sets this. Start runs only the fixed one, so the value stays
	/// true after Start.
	/// </summary>
	public bool levelsFixed = true;
	//True if the challenge levels are a predefined set
	//False if it uses the formula to generate the challenge levels.
	
	void Awake() {
		// Set in Awake because Unity runs every Awake in a scene before any Start, so other
		// scripts can hold the reference from their own Start on. The lists are filled only in
		// this object's Start, so a script whose Start runs earlier sees them empty.
		instance = this;
		
		
	}
	// Use this for initialization
	void Start () {
		// Builds the hand-made challenge set and restores each solved level's best time, medal,
		// hints and moves.
		SetupChallengeLevelsFixed();
		SetupFreePlayLevels();
		SetupArcadeLevels();
		SetupTutorialLevel();
		// Runs last because it reads the solved flags that SetupFreePlayLevels has just loaded
		// from PlayerPrefs. Called any earlier, it would run before those flags are loaded from
		// saved data.
		CheckFreePlayProgress();
	}

	/// <summary>
	/// Finds the first free-play level not yet solved. The scan stops at the first unsolved entry,
	/// so a gap counts even if later levels are solved: with levels 1, 2 and 4 solved, levelReached
	/// becomes 2, the zero-based index of level 3. If every level is solved the loop never assigns,
	/// and levelReached keeps whatever value MapScript already held.
	/// </summary>
	public void CheckFreePlayProgress() 
	{
		// Works only when the loaded scene is named mapScene. There MapScript.instance must
		// already be assigned, because it is dereferenced without a check. On any other scene the
		// method does nothing.
		if (Application.loadedLevelName == "mapScene") 
		{
			for (int i=0; i<freePlayLevels.Count; i++)
			{
				// The cast is needed because ArrayList stores object.
				if (((Level)freePlayLevels[i]).solved == false)
				{
					// This is a zero-based index, not the one-based level number used by GetLevel
					// and the PlayerPrefs keys.
					MapScript.instance.levelReached = i;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Looks a level up by mode and one-based number: levelNumber 1 reads index 0, and 30 reads
	/// index 29. A number outside 1 to Count makes the ArrayList indexer throw
	/// ArgumentOutOfRangeException. Tutorial ignores levelNumber. Level must be a class, since
	/// fields are set on casts from the list elsewhere here, so the caller gets the stored object
	/// and its changes show in later lookups.
	/// </summary>
	public Level GetLevel(GameMode gameMode, int levelNumber) 
	{

		// Stays null, and is returned as null, for any GameMode outside the four cases below.
		Level level = null;
		
		switch(gameMode) {
		
			case GameMode.FreePlay:
				level = (Level)freePlayLevels[levelNumber - 1];
				break;
			case GameMode.Arcade:
				level = (Level)arcadeLevels[levelNumber - 1];
				break;
			case GameMode.Challenge:
				level = (Level)challengeLevels[levelNumber - 1];
				break;
			case GameMode.Tutorial:
				level = tutorialLevel;
				break;
		}
		return level;
	}
	
	/// <summary>
	/// Builds the single tutorial level from three parallel lists. boardPositions keeps four cells
	/// as Vector2, while each Move gets its start cell converted by Helper.Position2Dto3D.
	/// cubeMoves holds three moves and boardMoves holds three entries, with null in the slots that
	/// have no board move. As in every level built here, the cell count is one more than the
	/// cube-move count.
	/// </summary>
	private void SetupTutorialLevel() {
		
		// position2DCube is reused as the start of thirdMove, so changing it changes both the
		// listed cell and that move.
		Vector2 position2DCube = new Vector2(3, 4);
		Vector2 position2DSphere = new Vector2(3, 7);
		Vector2 position2DBoard1 = new Vector2(6, 6);
		Vector2 position2DBoard2 = new Vector2(2, 6);
		
		ArrayList boardPositions = new ArrayList();
		boardPositions.Add(position2DCube);
		boardPositions.Add(position2DSphere);
		boardPositions.Add(position2DBoard1);
		boardPositions.Add(position2DBoard2);
		
		
		
		// These are declared in reverse. The list order set below, not the declaration order, is
		// what the Level receives.
		Move thirdMove = new Move(Helper.Position2Dto3D(position2DCube), Direction.Up);
		Move secondMove = new Move(Helper.Position2Dto3D(new Vector2(3, 6)), Direction.Right);
		Move firstMove = new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Left);
		// The Add order is firstMove, secondMove, thirdMove, so the move starting at (5, 6) comes
		// first and the one starting at (3, 4) comes last.
		ArrayList cubeMoves = new ArrayList();
		cubeMoves.Add(firstMove);
		cubeMoves.Add(secondMove);
		cubeMoves.Add(thirdMove);
		

		// This list has the same length as cubeMoves (three). Only the first slot holds a move;
		// the two nulls keep the counts equal.
		ArrayList boardMoves = new ArrayList();
		boardMoves.Add(new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Right));
		boardMoves.Add(null);
		boardMoves.Add(null);
		
		// Seven-argument form: four numbers followed by the three lists, which are handed over as
		// they are.
		tutorialLevel = new Level(4, 50, 1, 50, boardPositions, cubeMoves, boardMoves);
		
	}	
	/// <summary>
	/// Adds 30 free-play levels in order, then restores which ones were solved. Each row passes six
	/// values to Level. Down the list the first value climbs from 3 to 13, and the fourth value is
	/// 2 in every row. Only the solved flag is read back here; it is keyed by one-based level
	/// number.
	/// </summary>
	private void SetupFreePlayLevels() {
		// After the lone first row, rows sharing a first value come in runs that open with false
		// and continue with true: two rows for 4, then three rows each for 5 through 13, giving 1
		// + 2 + 27 = 30.
		freePlayLevels.Add (new Level(3, 5, 3, 2, 1, false));
		freePlayLevels.Add (new Level(4, 6, 4, 2, 1, false));
		freePlayLevels.Add (new Level(4, 6, 4, 2, 1, true));
		freePlayLevels.Add (new Level(5, 8, 4, 2, 1, false));
		freePlayLevels.Add (new Level(5, 8, 5, 2, 2, true));
		freePlayLevels.Add (new Level(5, 8, 5, 2, 2, true));
		freePlayLevels.Add (new Level(6, 9, 5, 2, 2, false));
		freePlayLevels.Add (new Level(6, 9, 6, 2, 2, true));
		freePlayLevels.Add (new Level(6, 9, 6, 2, 3, true));
		freePlayLevels.Add (new Level(7, 10, 6, 2, 2, false));
		freePlayLevels.Add (new Level(7, 10, 7, 2, 2, true));
		freePlayLevels.Add (new Level(7, 10, 7, 2, 3, true));
		freePlayLevels.Add (new Level(8, 12, 7, 2, 2, false));
		freePlayLevels.Add (new Level(8, 11, 8, 2, 2, true));
		freePlayLevels.Add (new Level(8, 11, 8, 2, 3, true));
		freePlayLevels.Add (new Level(9, 13, 8, 2, 2, false));
		freePlayLevels.Add (new Level(9, 13, 9, 2, 2, true));
		freePlayLevels.Add (new Level(9, 12, 9, 2, 3, true));
		freePlayLevels.Add (new Level(10, 14, 9, 2, 2, false));
		freePlayLevels.Add (new Level(10, 14, 10, 2, 2, true));
		freePlayLevels.Add (new Level(10, 13, 10, 2, 3, true));
		freePlayLevels.Add (new Level(11, 15, 10, 2, 2, false));
		freePlayLevels.Add (new Level(11, 15, 11, 2, 2, true));
		freePlayLevels.Add (new Level(11, 14, 11, 2, 3, true));
		freePlayLevels.Add (new Level(12, 16, 11, 2, 2, false));
		freePlayLevels.Add (new Level(12, 15, 12, 2, 2, true));
		freePlayLevels.Add (new Level(12, 15, 12, 2, 3, true));
		freePlayLevels.Add (new Level(13, 16, 12, 2, 2, false));
		freePlayLevels.Add (new Level(13, 16, 13, 2, 2, true));
		freePlayLevels.Add (new Level(13, 16, 14, 2, 3, true));
		
		// Walks by index after all rows exist. The default 0 makes a missing key read as unsolved,
		// and only the exact value 1 marks a level solved.
		for (int i=0; i<freePlayLevels.Count; i++)
		{
			// For example, i = 0 builds "FreePlayLevel1_Solved". The + 1 matches GetLevel's
			// one-based numbering.
			int levelSolved = PlayerPrefs.GetInt("FreePlayLevel" + (i+1) + "_Solved",0);
			if (levelSolved == 1)
			{
				((Level)freePlayLevels[i]).solved = true;
			}
		}
	}
	/// <summary>
	/// Formula-style challenge set of 30 rows. The first two values, the last int and the bool of
	/// each row repeat the matching free-play row, the third argument is always 1 and the fourth
	/// always 2. The float rises by 19 per level, 30 + 19 × (n − 1): level 1 gets 30, level 10 gets
	/// 201, level 30 gets 581. It appends without clearing challengeLevels, so running it together
	/// with SetupChallengeLevelsFixed would leave 60 entries and shift the saved-key numbering.
	/// </summary>
	private void SetupChallengeLevels() {
		levelsFixed = false;
		
		
		
		challengeLevels.Add (new Level(3, 5, 1, 2, 30f, 1, false));
		challengeLevels.Add (new Level(4, 6, 1, 2, 49f, 1, false));
		challengeLevels.Add (new Level(4, 6, 1, 2, 68f, 1, true));
		challengeLevels.Add (new Level(5, 8, 1, 2, 87f, 1, false));
		challengeLevels.Add (new Level(5, 8, 1, 2, 106f, 2, true));
		challengeLevels.Add (new Level(5, 8, 1, 2, 125f, 2, true));
		challengeLevels.Add (new Level(6, 9, 1, 2, 144f, 2, false));
		challengeLevels.Add (new Level(6, 9, 1, 2, 163f, 2, true));
		challengeLevels.Add (new Level(6, 9, 1, 2, 182f, 3, true));
		challengeLevels.Add (new Level(7, 10, 1, 2, 201f, 2, false));
		challengeLevels.Add (new Level(7, 10, 1, 2, 220f, 2, true));
		challengeLevels.Add (new Level(7, 10, 1, 2, 239f, 3, true));
		challengeLevels.Add (new Level(8, 12, 1, 2, 258f, 2, false));
		challengeLevels.Add (new Level(8, 11, 1, 2, 277f, 2, true));
		challengeLevels.Add (new Level(8, 11, 1, 2, 296f, 3, true));
		challengeLevels.Add (new Level(9, 13, 1, 2, 315f, 2, false));
		challengeLevels.Add (new Level(9, 13, 1, 2, 334f, 2, true));
		challengeLevels.Add (new Level(9, 12, 1, 2, 353f, 3, true));
		challengeLevels.Add (new Level(10, 14, 1, 2, 372f, 2, false));
		challengeLevels.Add (new Level(10, 14, 1, 2, 391f, 2, true));
		challengeLevels.Add (new Level(10, 13, 1, 2, 410f, 3, true));
		challengeLevels.Add (new Level(11, 15, 1, 2, 429f, 2, false));
		challengeLevels.Add (new Level(11, 15, 1, 2, 448f, 2, true));
		challengeLevels.Add (new Level(11, 14, 1, 2, 467f, 3, true));
		challengeLevels.Add (new Level(12, 16, 1, 2, 486f, 2, false));
		challengeLevels.Add (new Level(12, 15, 1, 2, 505f, 2, true));
		challengeLevels.Add (new Level(12, 15, 1, 2, 524f, 3, true));
		challengeLevels.Add (new Level(13, 16, 1, 2, 543f, 2, false));
		challengeLevels.Add (new Level(13, 16, 1, 2, 562f, 2, true));
		challengeLevels.Add (new Level(13, 16, 1, 2, 581f, 3, true));
		
		// Reads the same "ChallengeLevel{n}_…" keys as the fixed set's restore loop, but restores
		// only solved, bestTime and medalEarned.
		for (int i=0; i<challengeLevels.Count; i++)
		{
			int levelSolved = PlayerPrefs.GetInt("ChallengeLevel" + (i+1) + "_Solved",0);
			if (levelSolved == 1)
			{
				// Casting to a class type yields the same object stored in the list, so the
				// assignments below change the stored level.
				Level level = (Level)challengeLevels[i];
				level.solved = true;
				// GetFloat without a default returns 0 when the key is absent.
				level.bestTime = PlayerPrefs.GetFloat("ChallengeLevel" + (i+1) + "_BestTime");
				// The medal is saved as its enum name and parsed back by Enum.Parse, which matches
				// names case-sensitively. Renaming a Medal member would stop records saved under
				// the old name from parsing.
				level.medalEarned = (Medal)System.Enum.Parse(typeof(Medal), PlayerPrefs.GetString("ChallengeLevel" + (i+1) + "_MedalEarned"));
			}
		}
	}
	
	/// <summary>
	/// Hand-builds 30 challenge levels in Add order, then restores saved results. The cell count is
	/// always one more than the cube-move count: 3/2 cells/moves for levels 1–2, then 4/3, 5/4,
	/// 6/5, 7/6, 8/7, 9/8 and 10/9, ending at 11/10 for level 30. When boardMoves is passed, it has
	/// exactly as many entries as cubeMoves. Inserting a level shifts the saved results of every
	/// later one.
	/// </summary>
	private void SetupChallengeLevelsFixed() {
		
		levelsFixed = true;
			
		// These working lists are reused by name across levels. Each level after the first assigns
		// new ArrayList instances instead of clearing, because clearing would empty the very
		// objects already passed to the previous level's constructor.
		ArrayList boardPositions = new ArrayList();
		ArrayList cubeMoves = new ArrayList();
		ArrayList boardMoves = new ArrayList();
		
		Level tempLevel;

		
		// Level 1: three cells and two cube moves. A move's start cell need not be one of the
		// listed cells; (2, 6) is not.
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(1, 6));		
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Left));
		// The two-argument form is used for levels that have no board moves.
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
			
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(5, 3));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 3: four cells in column 4 and three Down moves starting at (4, 7), (4, 6) and (4,
		// 5), in that order.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(4, 5));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(4, 7));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Down));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 4 keeps level 2's cells (2, 4) and (5, 3) and its first two cube moves, then adds
		// a third move from (1, 6).
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 6));
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(6, 6));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 6)), Direction.Right));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 5: all three moves start on cells listed in boardPositions.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(3, 3));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Right));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
	
	
		// Level 6 is the first level with board moves. Of its three boardMoves slots only the
		// third holds a move.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(4, 2));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(4, 6));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Right));
		// boardMoves gets a new list here for the same reason the other two lists do. Each later
		// block that passes board moves also builds a fresh one.
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Left));
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 7: five cells, four cube moves, and one board move in the third slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(7, 5));
		boardPositions.Add (new Vector2(6, 4));
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(4, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 5)), Direction.Left));
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 8: board moves sit in the second and fourth slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(6, 2));
		boardPositions.Add (new Vector2(6, 4));
		boardPositions.Add (new Vector2(5, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 4)), Direction.Down));
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Up));
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 9: the first and third cube moves both start at (4, 3), going Right and then Up.
		// Board moves fill the first two slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(4, 2));
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(3, 5));
		boardPositions.Add (new Vector2(7, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 5)), Direction.Left));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Left));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 10: a single board move, in the second slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(3, 2));
		boardPositions.Add (new Vector2(4, 1));
		boardPositions.Add (new Vector2(3, 4));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(6, 2));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 2)), Direction.Right));
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Right));
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 11 uses the two-argument form. boardMoves still holds level 10's list but is not
		// passed, so this level has no board moves.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(3, 8));
		boardPositions.Add (new Vector2(1, 1));
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(1, 7));
		boardPositions.Add (new Vector2(4, 5));
		boardPositions.Add (new Vector2(6, 6));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 6)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 1)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 2)), Direction.Up));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 12: six cells, five cube moves, no board moves.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(2, 5));
		boardPositions.Add (new Vector2(3, 8));
		boardPositions.Add (new Vector2(4, 2));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(5, 6));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 13: board moves in the first and third slots of five.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(3, 5));
		boardPositions.Add (new Vector2(3, 6));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(7, 4));
		boardPositions.Add (new Vector2(6, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Up));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Left));
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 14: seven cells and six moves, with the only board move in the fourth slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(2, 8));
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(3, 4));
		boardPositions.Add (new Vector2(3, 7));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(6, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 7)), Direction.Down));
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 15: board moves fill the first three of six slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 7));
		boardPositions.Add (new Vector2(2, 2));
		boardPositions.Add (new Vector2(3, 4));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(6, 7));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 7)), Direction.Left));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Right));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Down));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 16: cubeMoves repeats a start cell. (5, 5) appears first going Down and again
		// going Left, and each entry stays a separate step.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 1));
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(1, 7));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(6, 5));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 4)), Direction.Down));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 17: eight cells, seven cube moves, no board moves.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 3));
		boardPositions.Add (new Vector2(2, 5));
		boardPositions.Add (new Vector2(5, 1));
		boardPositions.Add (new Vector2(6, 5));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(3, 8));
		boardPositions.Add (new Vector2(5, 7));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 5)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 18: a single board move, in the first slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(6, 1));
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(7, 4));
		boardPositions.Add (new Vector2(6, 5));
		boardPositions.Add (new Vector2(6, 6));
		boardPositions.Add (new Vector2(5, 7));
		boardPositions.Add (new Vector2(2, 8));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 7)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 5)), Direction.Down));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 4)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		
		// Level 19: eight cells, seven moves, two-argument form.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 5));
		boardPositions.Add (new Vector2(1, 7));
		boardPositions.Add (new Vector2(3, 8));
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(6, 4));
		boardPositions.Add (new Vector2(6, 5));
		boardPositions.Add (new Vector2(7, 5));
		boardPositions.Add (new Vector2(7, 7));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 6)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 7)), Direction.Right));
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 20: board moves fill the first three of seven slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(3, 1));
		boardPositions.Add (new Vector2(4, 2));
		boardPositions.Add (new Vector2(6, 1));
		boardPositions.Add (new Vector2(2, 4));
		boardPositions.Add (new Vector2(7, 5));
		boardPositions.Add (new Vector2(3, 6));
		boardPositions.Add (new Vector2(5, 8));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 1)), Direction.Up));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Left));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 8)), Direction.Down));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Down));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 21: (5, 5) starts two cube moves, Up and then Right. Board moves sit in the third
		// and fifth slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(4, 1));
		boardPositions.Add (new Vector2(4, 5));
		boardPositions.Add (new Vector2(5, 4));
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(7, 5));
		boardPositions.Add (new Vector2(3, 7));
		boardPositions.Add (new Vector2(5, 8));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 7)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Left));
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 5)), Direction.Left));
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);	
		challengeLevels.Add (tempLevel);
		
		// Level 22: nine cells and eight moves, with board moves in slots one, two and four.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(2, 1));
		boardPositions.Add (new Vector2(7, 2));
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(6, 4));
		boardPositions.Add (new Vector2(4, 5));
		boardPositions.Add (new Vector2(7, 6));
		boardPositions.Add (new Vector2(1, 7));
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 2)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 6)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 4)), Direction.Up));
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Down));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Left));
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);	
		challengeLevels.Add (tempLevel);
		
		// Level 23: nine cells, eight cube moves, two-argument form.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 3));
		boardPositions.Add (new Vector2(1, 5));
		boardPositions.Add (new Vector2(3, 2));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(6, 5));
		boardPositions.Add (new Vector2(5, 6));
		boardPositions.Add (new Vector2(5, 7));
		boardPositions.Add (new Vector2(5, 8));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Left));
		
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 24: (7, 7) going Left appears twice, as the sixth and eighth steps. The only board
		// move is in the seventh slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(4, 1));
		boardPositions.Add (new Vector2(5, 3));
		boardPositions.Add (new Vector2(1, 6));
		boardPositions.Add (new Vector2(2, 5));
		boardPositions.Add (new Vector2(3, 7));
		boardPositions.Add (new Vector2(7, 6));
		boardPositions.Add (new Vector2(7, 7));
		boardPositions.Add (new Vector2(7, 8));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 6)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 7)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 7)), Direction.Left));
		
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 6)), Direction.Up));
		boardMoves.Add (null);
		
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 25: (2, 4) starts two cube moves, Down and then Right. Board moves sit in slots
		// one, two and five.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(2, 1));
		boardPositions.Add (new Vector2(2, 3));
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(2, 5));
		boardPositions.Add (new Vector2(5, 4));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(7, 3));
		boardPositions.Add (new Vector2(6, 8));
		boardPositions.Add (new Vector2(4, 7));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 7)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 5)), Direction.Down));
		
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Up));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 7)), Direction.Right));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 2)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 26: one board move, in the sixth slot.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(3, 2));
		boardPositions.Add (new Vector2(4, 1));
		boardPositions.Add (new Vector2(1, 5));
		boardPositions.Add (new Vector2(2, 8));
		boardPositions.Add (new Vector2(7, 2));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(5, 5));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(4, 7));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 5)), Direction.Left));
		
		boardMoves = new ArrayList();
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Left));
		boardMoves.Add (null);
		boardMoves.Add (null);
		
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 27: ten cells and nine moves. (6, 3) starts both the first move (Up) and the last
		// (Left).
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 2));
		boardPositions.Add (new Vector2(3, 3));
		boardPositions.Add (new Vector2(2, 6));
		boardPositions.Add (new Vector2(2, 7));
		boardPositions.Add (new Vector2(2, 8));
		boardPositions.Add (new Vector2(7, 1));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(7, 3));
		boardPositions.Add (new Vector2(7, 4));
		boardPositions.Add (new Vector2(7, 5));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 5)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 4)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Left));
		
		tempLevel = new Level(boardPositions, cubeMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 28: board moves in the first and eighth of nine slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 6));
		boardPositions.Add (new Vector2(1, 7));
		boardPositions.Add (new Vector2(1, 8));
		boardPositions.Add (new Vector2(2, 3));
		boardPositions.Add (new Vector2(4, 1));
		boardPositions.Add (new Vector2(5, 2));
		boardPositions.Add (new Vector2(6, 3));
		boardPositions.Add (new Vector2(7, 2));
		boardPositions.Add (new Vector2(7, 6));
		boardPositions.Add (new Vector2(7, 7));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 3)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 3)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(7, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 7)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 8)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 7)), Direction.Right));
		
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 1)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 6)), Direction.Up));
		boardMoves.Add (null);
		
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 29: board moves in slots one, seven and eight of nine.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(2, 1));
		boardPositions.Add (new Vector2(1, 3));
		boardPositions.Add (new Vector2(1, 5));
		boardPositions.Add (new Vector2(5, 2));
		boardPositions.Add (new Vector2(4, 4));
		boardPositions.Add (new Vector2(2, 8));
		boardPositions.Add (new Vector2(3, 6));
		boardPositions.Add (new Vector2(4, 6));
		boardPositions.Add (new Vector2(6, 6));
		boardPositions.Add (new Vector2(6, 7));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 3)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 7)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 5)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 5)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 6)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 6)), Direction.Right));
		
		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 1)), Direction.Up));
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 4)), Direction.Up));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(5, 6)), Direction.Left));
		boardMoves.Add (null);
		
		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
		// Level 30: eleven cells and ten cube moves, with board moves in the first three slots.
		boardPositions = new ArrayList();
		boardPositions.Add (new Vector2(1, 3));
		boardPositions.Add (new Vector2(1, 4));
		boardPositions.Add (new Vector2(1, 5));
		boardPositions.Add (new Vector2(2, 3));
		boardPositions.Add (new Vector2(2, 6));
		boardPositions.Add (new Vector2(3, 2));
		boardPositions.Add (new Vector2(3, 8));
		boardPositions.Add (new Vector2(4, 3));
		boardPositions.Add (new Vector2(4, 5));
		boardPositions.Add (new Vector2(6, 1));
		boardPositions.Add (new Vector2(7, 7));
		
		cubeMoves = new ArrayList();
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 4)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 5)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 4)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(4, 2)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 2)), Direction.Left));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(6, 7)), Direction.Down));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 7)), Direction.Right));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 3)), Direction.Up));
		cubeMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 3)), Direction.Right));

		boardMoves = new ArrayList();
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(2, 6)), Direction.Down));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(3, 4)), Direction.Left));
		boardMoves.Add (new Move(Helper.Position2Dto3D(new Vector2(1, 3)), Direction.Up));	
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);
		boardMoves.Add (null);

		tempLevel = new Level(boardPositions, cubeMoves, boardMoves);
		challengeLevels.Add (tempLevel);
		
			
		// Runs once all 30 levels are added. For each level whose "ChallengeLevel{n}_Solved" is 1
		// it reads four more keys with the same prefix; index 2, for example, reads
		// "ChallengeLevel3_BestTime", "_MedalEarned", "_HintsUsed" and "_MovesUsed". Other levels
		// stay as constructed.
		for (int i=0; i<challengeLevels.Count; i++)
		{
			int levelSolved = PlayerPrefs.GetInt("ChallengeLevel" + (i+1) + "_Solved",0);
			if (levelSolved == 1)
			{
				Level level = (Level)challengeLevels[i];
				level.solved = true;
				level.bestTime = PlayerPrefs.GetFloat("ChallengeLevel" + (i+1) + "_BestTime");
				level.medalEarned = (Medal)System.Enum.Parse(typeof(Medal), PlayerPrefs.GetString("ChallengeLevel" + (i+1) + "_MedalEarned"));
				// A missing key returns -1, so an absent count can be told apart from a real count
				// of 0.
				level.hintsUsed = PlayerPrefs.GetInt("ChallengeLevel" + (i+1) + "_HintsUsed",-1);
				level.movesUsed = PlayerPrefs.GetInt("ChallengeLevel" + (i+1) + "_MovesUsed",-1);
			}
		}
	}
	
	
	/// <summary>
	/// Adds 30 arcade levels whose first six arguments match the free-play rows in the same order,
	/// plus a trailing true. It reads no PlayerPrefs, so arcade levels are in their constructed
	/// state after each Start.
	/// </summary>
	private void SetupArcadeLevels() {
		arcadeLevels.Add (new Level(3, 5, 3, 2, 1, false, true));
		arcadeLevels.Add (new Level(4, 6, 4, 2, 1, false, true));
		arcadeLevels.Add (new Level(4, 6, 4, 2, 1, true, true));
		arcadeLevels.Add (new Level(5, 8, 4, 2, 1, false, true));
		arcadeLevels.Add (new Level(5, 8, 5, 2, 2, true, true));
		arcadeLevels.Add (new Level(5, 8, 5, 2, 2, true, true));
		arcadeLevels.Add (new Level(6, 9, 5, 2, 2, false, true));
		arcadeLevels.Add (new Level(6, 9, 6, 2, 2, true, true));
		arcadeLevels.Add (new Level(6, 9, 6, 2, 3, true, true));
		arcadeLevels.Add (new Level(7, 10, 6, 2, 2, false, true));
		arcadeLevels.Add (new Level(7, 10, 7, 2, 2, true, true));
		arcadeLevels.Add (new Level(7, 10, 7, 2, 3, true, true));
		arcadeLevels.Add (new Level(8, 12, 7, 2, 2, false, true));
		arcadeLevels.Add (new Level(8, 11, 8, 2, 2, true, true));
		arcadeLevels.Add (new Level(8, 11, 8, 2, 3, true, true));
		arcadeLevels.Add (new Level(9, 13, 8, 2, 2, false, true));
		arcadeLevels.Add (new Level(9, 13, 9, 2, 2, true, true));
		arcadeLevels.Add (new Level(9, 12, 9, 2, 3, true, true));
		arcadeLevels.Add (new Level(10, 14, 9, 2, 2, false, true));
		arcadeLevels.Add (new Level(10, 14, 10, 2, 2, true, true));
		arcadeLevels.Add (new Level(10, 13, 10, 2, 3, true, true));
		arcadeLevels.Add (new Level(11, 15, 10, 2, 2, false, true));
		arcadeLevels.Add (new Level(11, 15, 11, 2, 2, true, true));
		arcadeLevels.Add (new Level(11, 14, 11, 2, 3, true, true));
		arcadeLevels.Add (new Level(12, 16, 11, 2, 2, false, true));
		arcadeLevels.Add (new Level(12, 15, 12, 2, 2, true, true));
		arcadeLevels.Add (new Level(12, 15, 12, 2, 3, true, true));
		arcadeLevels.Add (new Level(13, 16, 12, 2, 2, false, true));
		arcadeLevels.Add (new Level(13, 16, 13, 2, 2, true, true));
		arcadeLevels.Add (new Level(13, 16, 14, 2, 3, true, true));
	}
}
