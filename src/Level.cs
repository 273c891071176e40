/*
 * Holds the settings and saved player results for one puzzle level, and records a result when the
 * level is solved. Each constructor sets gameMode from the group it belongs to, and the shorter
 * overloads fill in 3 variations and random placement allowed. SetLevelStats updates the fields
 * and PlayerPrefs only where the new result is better, and for Challenge levels calls SetBestTime
 * to grade a medal and push the time to the logged-in user and the database.
 */
using UnityEngine;
using System.Collections;

public class Level
{
    public int totalBalls;
    public int totalMoves;
    public int totalPuzzles;
    public int totalHints;

    //These are only relevant for freeplay
    public int variations;
    public bool allowRandom;

    //Stuff that keeps and saves for player
    public bool solved;
    /// <summary>
    /// -1 means no result has been recorded, so the first solve always stores its count.
    /// </summary>
    public int hintsUsed = -1, movesUsed = -1;
    public GameMode gameMode;

    //Only relative to a Challenge
    public float timeToComplete;
    /// <summary>
    /// 0 means no best time yet; SetLevelStats treats it as always beaten.
    /// </summary>
    public float bestTime;
    public Medal medalEarned;

    //Useful for tutorial they position the balls manually, and hints
    public ArrayList ballList, hintList, alternativeHintList;

    //Freeplay
    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, int variations, bool allowRandom)
    {
        this.totalBalls = totalBalls;
        this.totalMoves = totalMoves;
        this.totalPuzzles = totalPuzzles;
        this.totalHints = totalHints;
        this.variations = variations;
        this.allowRandom = allowRandom;

        this.gameMode = GameMode.FreePlay;
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints) : this(totalBalls, totalMoves, totalPuzzles, totalHints, 3, true)
    {
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, int variations) : this(totalBalls, totalMoves, totalPuzzles, totalHints, variations, true)
    {
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, bool allowRandom) : this(totalBalls, totalMoves, totalPuzzles, totalHints, 3, allowRandom)
    {
    }

    //Challenge
    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, float timeToComplete, int variations, bool allowRandom)
    {
        this.totalBalls = totalBalls;
        this.totalMoves = totalMoves;
        this.totalPuzzles = totalPuzzles;
        this.totalHints = totalHints;
        this.timeToComplete = timeToComplete;
        this.variations = variations;
        this.allowRandom = allowRandom;

        this.gameMode = GameMode.Challenge;
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, float timeToComplete) : this(totalBalls, totalMoves, totalPuzzles, totalHints, timeToComplete, 3, true)
    {
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, float timeToComplete, int variations) : this(totalBalls, totalMoves, totalPuzzles, totalHints, timeToComplete, variations, true)
    {
    }

    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, float timeToComplete, bool allowRandom) : this(totalBalls, totalMoves, totalPuzzles, totalHints, timeToComplete, 3, allowRandom)
    {
    }
    
    //Tutorial
    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, ArrayList ballList, ArrayList hintList, ArrayList alternativeHintList)
    {
        this.totalBalls = totalBalls;
        this.totalMoves = totalMoves;
        this.totalPuzzles = totalPuzzles;
        this.totalHints = totalHints;
        this.ballList = ballList;
        this.hintList = hintList;
        this.alternativeHintList = alternativeHintList;

        this.gameMode = GameMode.Tutorial;
    }

    //Arcade Level
    public Level(ArrayList ballList, ArrayList hintList, ArrayList alternativeHintList)
    {
        this.totalBalls = ballList.Count;
        this.totalMoves = this.totalBalls * 2;
        this.totalPuzzles = 1;
        this.totalHints = 0;
        this.ballList = ballList;
        this.hintList = hintList;
        this.timeToComplete = this.totalBalls * 2;
        this.gameMode = GameMode.Challenge;
        this.alternativeHintList = alternativeHintList;
    }

    public Level(ArrayList ballList, ArrayList hintList) : this(ballList, hintList, null)
    {
    }

    /// <summary>
    /// Takes the same settings as the freeplay constructor but marks the level as Arcade, which
    /// SetLevelStats skips entirely.
    /// </summary>
    public Level(int totalBalls, int totalMoves, int totalPuzzles, int totalHints, int variations, bool allowRandom, bool isArcade)
    {
        this.totalBalls = totalBalls;
        this.totalMoves = totalMoves;
        this.totalPuzzles = totalPuzzles;
        this.totalHints = totalHints;
        this.variations = variations;
        this.allowRandom = allowRandom;

        this.gameMode = GameMode.Arcade;
    }

    /// <summary>
    /// The enum name plus "Level", e.g. "ChallengeLevel"; callers append the level number and a
    /// suffix, giving keys such as "ChallengeLevel10_Solved".
    /// </summary>
    public string GetPlayerPrefKeyPrefix()
    {
        return gameMode.ToString() + "Level";
    }

    /// <summary>
    /// Called when the level is solved, it sets level stats depending on game mode and level stats
    /// </summary>
    public void SetLevelStats()
    {
        // Arcade levels keep no stats, so nothing is saved for them.
        if (gameMode == GameMode.Arcade)
            return;

        // A Challenge level whose number is a multiple of 5 grants one extra hint, and only on its
        // first solve, because solved is set right after; solving level 10 again gives nothing.
        if (gameMode == GameMode.Challenge && !solved && (Board.instance.levelNumber % 5 == 0))
        {
            GlobalVars.instance.hintsLeft += 1;
            PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
        }

        solved = true;
        PlayerPrefs.SetInt(GetPlayerPrefKeyPrefix() + Board.instance.levelNumber + "_Solved", 1);

        if (gameMode == GameMode.Challenge)
        {
            // A run replaces the stored time when it is faster than the best or when no time is
            // recorded yet.
            if ((Board.instance.timeSpent < this.bestTime) || this.bestTime == 0)
                SetBestTime();
        }

        // Hint and move counts are kept separately, so a later run can improve one without the
        // other.
        if (Controller.instance.hintsUsed < this.hintsUsed || this.hintsUsed == -1)
        {
            this.hintsUsed = Controller.instance.hintsUsed;
            PlayerPrefs.SetInt(GetPlayerPrefKeyPrefix() + Board.instance.levelNumber + "_HintsUsed", this.hintsUsed);
        }

        if (Controller.instance.movesUsed < this.movesUsed || this.movesUsed == -1)
        {
            this.movesUsed = Controller.instance.movesUsed;
            PlayerPrefs.SetInt(GetPlayerPrefKeyPrefix() + Board.instance.levelNumber + "_MovesUsed", this.movesUsed);
        }
    }

    /// <summary>
    /// Called to set best time, uses playerprefs to do it and sets medal earned - Update to set player's facebook stats if he's logged in
    /// </summary>
    void SetBestTime()
    {
        bestTime = Board.instance.timeSpent;
        PlayerPrefs.SetFloat(GetPlayerPrefKeyPrefix() + Board.instance.levelNumber + "_BestTime", bestTime);

        // Medals are graded against the target time: with a target of 20, a time of 18 earns Gold,
        // 35 Silver (up to 40), and 50 Bronze.
        if (bestTime <= timeToComplete)
            medalEarned = Medal.Gold;
        else if (bestTime <= timeToComplete * 2)
            medalEarned = Medal.Silver;
        else
            medalEarned = Medal.Bronze;

        // The medal is saved locally by its enum name but sent as its integer value to the user
        // and database calls below.
        PlayerPrefs.SetString(GetPlayerPrefKeyPrefix() + Board.instance.levelNumber + "_MedalEarned", medalEarned.ToString());

        if (FacebookDriver.instance.user != null)
        {
            FacebookDriver.instance.user.UpdateLevelData(Board.instance.levelNumber, bestTime, (int)medalEarned);
            DatabaseConnection.instance.UpdateCurrentLevel(Board.instance.levelNumber, bestTime, (int)medalEarned);
        }
    }
}
