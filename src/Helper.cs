/*
 * Provides static helpers used by gameplay and GUI code. Two methods project the board collider's
 * bounds through the main camera to find the screen strips above and below the board, in GUI
 * coordinates. Other methods convert between Direction values, world vectors and rotation angles
 * on the x-z plane. WrapValue keeps an integer inside a range. FontSizeBasedOnScreenWidth scales a
 * font size by screen width and the system language.
 */
using UnityEngine;

public static class Helper
{
	public static Helper.GUIArea GetGUITop()
	{
		Helper.GUIArea top = new Helper.GUIArea();
		// Needs Board.instance with a collider and a main camera; the top area uses the upper
		// corner of the bounds.
		Vector3 max = Board.instance.transform.collider.bounds.max;
		Vector2 boardTop = Camera.main.WorldToScreenPoint(max);
		// Screen points count y up from the bottom while GUI rects count y down from the top, so y
		// is flipped; on an 800-pixel-high screen, 600 becomes 200.
		boardTop.y = Screen.height - boardTop.y;
		top.UpperLeft = Vector2.zero;
		top.UpperRight = new Vector2(Screen.width, 0f);
		top.LowerLeft = new Vector2(0f, boardTop.y);
		top.LowerRight = new Vector2(Screen.width, boardTop.y);
		top.width = top.UpperRight.x - top.UpperLeft.x;
		// The strip runs from the top of the screen down to the board's projected top edge.
		top.height = top.LowerRight.y - top.UpperRight.y;
		return top;
	}

	public static Helper.GUIArea GetGUIBottom()
	{
		Helper.GUIArea bottom = new Helper.GUIArea();
		// The lower corner of the bounds marks the board's bottom edge; the strip runs from there
		// to the bottom of the screen.
		Vector3 min = Board.instance.transform.collider.bounds.min;
		Vector2 boardBottom = Camera.main.WorldToScreenPoint(min);
		boardBottom.y = Screen.height - boardBottom.y;
		bottom.UpperLeft = new Vector2(0f, boardBottom.y);
		bottom.UpperRight = new Vector2(Screen.width, boardBottom.y);
		bottom.LowerLeft = new Vector2(0f, Screen.height);
		bottom.LowerRight = new Vector2(Screen.width, Screen.height);
		bottom.width = bottom.UpperRight.x - bottom.UpperLeft.x;
		bottom.height = bottom.LowerRight.y - bottom.UpperRight.y;
		return bottom;
	}

	/// <summary>
	/// The result is an int cast of the opposite Direction, and -1 for anything other than the four
	/// listed values.
	/// </summary>
	public static int FlipDirection(Direction direction)
	{
		switch (direction)
		{
			case Direction.Up:
			{
				return (int)Direction.Down;
			}
			case Direction.Down:
			{
				return (int)Direction.Up;
			}
			case Direction.Left:
			{
				return (int)Direction.Right;
			}
			case Direction.Right:
			{
				return (int)Direction.Left;
			}
		}
		return -1;
	}

	public static LastDirection FlipDirection(LastDirection lastDirection)
	{
		if (lastDirection == LastDirection.Horizontal)
		{
			return LastDirection.Vertical;
		}
		if (lastDirection == LastDirection.Vertical)
		{
			return LastDirection.Horizontal;
		}
		// The integer overload of Random.Range excludes its upper bound, so any other value gets a
		// random cast of 1 or 2.
		return (LastDirection)UnityEngine.Random.Range(1, 3);
	}

	/// <summary>
	/// Up and Down map to the z axis, and other values give Vector3.zero; this matches
	/// Position2Dto3D, which stores 2D y in z.
	/// </summary>
	public static Vector3 DirectionToVector(Direction direction)
	{
		Vector3 directionVector = Vector3.zero;
		switch (direction)
		{
			case Direction.Up:
			{
				directionVector = Vector3.forward;
				break;
			}
			case Direction.Down:
			{
				directionVector = Vector3.back;
				break;
			}
			case Direction.Left:
			{
				directionVector = Vector3.left;
				break;
			}
			case Direction.Right:
			{
				directionVector = Vector3.right;
				break;
			}
		}
		return directionVector;
	}

	/// <summary>
	/// With min 1, max 4: 5 gives 1, 0 gives 4. Above the range it
	/// subtracts max, not the range width, so this wraps cleanly only when min is 1; max 0 never
	/// ends for values above it.
	/// </summary>
	public static int WrapValue(int valueToWrap, int min, int max)
	{
		// Example with min 1 and max 4: 9 becomes 5 and then 1; -2 becomes 4 - 3 + 1 = 2.
		while (valueToWrap < min || valueToWrap > max)
		{
			if (valueToWrap > max)
			{
				valueToWrap -= max;
			}
			else if (valueToWrap < min)
			{
				valueToWrap = max - (min - valueToWrap) + 1;
			}
		}
		return valueToWrap;
	}

	public static int FontSizeBasedOnScreenWidth(int defaultFontSize)
	{
		// Scales with screen width: default 20 on a 500-pixel-wide screen gives 20, on 1000 gives
		// 40.
		int fontSize = Mathf.RoundToInt(Screen.width / (500f / defaultFontSize));
		// Most listed languages shrink the size by 5%, Russian by 35%, while SerboCroatian,
		// Chinese and unlisted languages keep it; a size of 40 becomes 38 in English and 26 in
		// Russian.
		if (Application.systemLanguage == SystemLanguage.English)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Danish)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.SerboCroatian)
		{
		}
		else if (Application.systemLanguage == SystemLanguage.Catalan)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese)
		{
		}
		else if (Application.systemLanguage == SystemLanguage.Dutch)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.French)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Lithuanian)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Norwegian)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Portuguese)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Romanian)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		else if (Application.systemLanguage == SystemLanguage.Russian)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.35f);
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		return fontSize;
	}

	/// <summary>
	/// Uses the same mapping as DirectionToVector but reads the direction from a Move.
	/// </summary>
	public static Vector3 HintToDirection(Move hint)
	{
		Vector3 directionVector = Vector3.zero;
		switch (hint.direction)
		{
			case Direction.Up:
			{
				directionVector = Vector3.forward;
				break;
			}
			case Direction.Down:
			{
				directionVector = Vector3.back;
				break;
			}
			case Direction.Left:
			{
				directionVector = Vector3.left;
				break;
			}
			case Direction.Right:
			{
				directionVector = Vector3.right;
				break;
			}
		}
		return directionVector;
	}

	/// <summary>
	/// Right gives 0, Up -90, Down 90 and Left 180; any other value gives 0.
	/// </summary>
	public static float HintToRotationAngle(Direction hintDirection)
	{
		float angle = 0f;
		switch (hintDirection)
		{
			case Direction.Up:
			{
				angle = -90f;
				break;
			}
			case Direction.Down:
			{
				angle = 90f;
				break;
			}
			case Direction.Left:
			{
				angle = 180f;
				break;
			}
			case Direction.Right:
			{
				angle = 0f;
				break;
			}
		}
		return angle;
	}

	public static Vector3 Position2Dto3D(Vector2 position2D)
	{
		// The height is fixed at 1; 2D x stays x and 2D y becomes z.
		return new Vector3(position2D.x, 1f, position2D.y);
	}

	/// <summary>
	/// Corners are in GUI coordinates (y down), and width and height are derived from them.
	/// </summary>
	public struct GUIArea
	{
		public Vector2 UpperLeft;

		public Vector2 UpperRight;

		public Vector2 LowerLeft;

		public Vector2 LowerRight;

		public float width;

		public float height;
	}
}
