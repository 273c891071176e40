/// <summary>
/// Shared enums for game mode, move tracking, medals, swipe direction and language, used across the
/// game's scripts.
/// </summary>
public enum GameMode
{
	FreePlay,
    Arcade,
    Challenge,
	Tutorial,
	None
}

public enum LastMovement
{
	PlacedSideWays,
	PlacedSameDir,
	Moved
}

public enum LastDirection
{
	None,
	Horizontal,
	Vertical
}

public enum Medal
{
	None,
	Bronze,
	Silver,
	Gold
}

public enum Direction
{
	/// <summary>
	/// Direction starts at 1, so no named member has the value 0.
	/// </summary>
	Right = 1,
	Left = 2,
	Down = 3,
	Up = 4
}
public enum Language
{
	English = 0,
	Danish = 1,
	Norwegian= 2,
	Swedish = 3,
	German = 4,
	Polish = 5,
	Dutch = 6,
	Turkish = 7,
	French = 8,
	Finnish = 9,
}
