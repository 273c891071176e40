/*
 * Level flow helpers. Each one writes game mode, level number, puzzles left and time values to
 * PlayerPrefs, then reloads GameScene either directly or through FadeScene. Lives are spent and
 * regained here, kept between zero and GlobalVars.maxLives.
 */
using UnityEngine;

public static class Game
{
	public static void NextPuzzle()
	{		
		// Saves one puzzle fewer than the current count, then reloads GameScene at once with no
		// fade.
		PlayerPrefs.SetInt("PuzzlesLeft", Board.instance.puzzlesLeft - 1);
		PlayerPrefs.SetFloat("TimeSpent", Board.instance.timeSpent);
		if(Board.instance.currentLevel.gameMode == GameMode.Arcade)
		{
			PlayerPrefs.SetFloat("TimeLeft", Board.instance.timeLeft);
		}

		GameObject gameSceneObj = GameObject.Find("GameSceneRootObject");
		Object.Destroy(gameSceneObj);
		Application.LoadLevelAdditive("GameScene");
	}

	public static void NextLevel()
	{
		// Only Arcade moves on to the next level, carrying over the remaining time. Every other
		// mode returns to the map.
		if(Board.instance.currentLevel.gameMode == GameMode.Challenge || Board.instance.currentLevel.gameMode == GameMode.Tutorial)
		{
			FadeScene.instance.FadeInBackToMap();
		}
		else if(Board.instance.currentLevel.gameMode == GameMode.Arcade)
		{
			PlayerPrefs.SetFloat("TimeLeft", Board.instance.timeLeft);
			StartLevel(Board.instance.currentLevel.gameMode, Board.instance.levelNumber + 1);
		}
		else
		{
			FadeScene.instance.FadeInBackToMap();
		}
	}

	public static void StartTutorialLevel()
	{
		PlayerPrefs.SetString("GameMode", GameMode.Tutorial.ToString());
		PlayerPrefs.SetInt("PuzzlesLeft", 1);
		PlayerPrefs.SetInt("LevelNumber", 0);
		FadeScene.instance.FadeInLevel("GameScene");
	}

	public static void StartLevel(GameMode gameMode, int levelNumber)
	{
		// Lives are read from PlayerPrefs, and the tutorial never needs one. Level numbers start
		// at 1, so level 3 uses index 2 of its list.
		if(PlayerPrefs.GetInt("livesLeft") <= 0 && gameMode != GameMode.Tutorial)
		{
			Debug.Log("No lives left");
			MessageBox.instance.ShowOutOfLives();
			return;
		}

		PlayerPrefs.SetString("GameMode", gameMode.ToString());
		PlayerPrefs.SetInt("LevelNumber", levelNumber);
		switch (gameMode)
		{
			case GameMode.FreePlay:
				PlayerPrefs.SetInt("PuzzlesLeft", (Levels.instance.freePlayLevels[levelNumber - 1] as Level).totalPuzzles);
				break;
			case GameMode.Arcade:
				PlayerPrefs.SetInt("PuzzlesLeft", (Levels.instance.arcadeLevels[levelNumber - 1] as Level).totalPuzzles);
				break;
			case GameMode.Challenge:
				PlayerPrefs.SetInt("PuzzlesLeft", (Levels.instance.challengeLevels[levelNumber - 1] as Level).totalPuzzles);
				break;
		}

		FadeScene.instance.FadeInLevel("GameScene");
	}

	public static void RestartLevel()
	{
		// Outside the tutorial, a restart costs a life and is refused at zero lives.
		if(PlayerPrefs.GetInt("livesLeft") <= 0 && Board.instance.currentLevel.gameMode != GameMode.Tutorial)
		{
			Debug.Log("No lives left");
			MessageBox.instance.ShowOutOfLives();
			return;
		}
		else if(Board.instance.currentLevel.gameMode != GameMode.Tutorial)
		{
			LooseLive();
		}

		PlayerPrefs.SetString("GameMode", Board.instance.currentLevel.gameMode.ToString());
		PlayerPrefs.SetInt("LevelNumber", Board.instance.levelNumber);
		PlayerPrefs.SetInt("PuzzlesLeft", Board.instance.currentLevel.totalPuzzles);

		FadeScene.instance.FadeInRestartLevel();
	}

	/// <summary>
	/// Stops at zero, and AddLive stops at maxLives. Both save the count under livesLeft, which
	/// StartLevel and RestartLevel check.
	/// </summary>
	public static void LooseLive()
	{
		if(GlobalVars.instance.livesLeft > 0)
		{
			Debug.Log("You lost a live");
			GlobalVars.instance.livesLeft--;
			PlayerPrefs.SetInt("livesLeft", GlobalVars.instance.livesLeft);
		}
	}

	public static void AddLive()
	{
		if(GlobalVars.instance.livesLeft < GlobalVars.instance.maxLives)
		{
			GlobalVars.instance.livesLeft++;
			PlayerPrefs.SetInt("livesLeft", GlobalVars.instance.livesLeft);
		}
	}
}
