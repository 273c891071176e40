using UnityEngine;

public static class Helper
{
	public static Helper.GUIArea GetGUITop()
	{
		Helper.GUIArea gUITop = new Helper.GUIArea();
		Vector3 max = Board.instance.transform.collider.bounds.max;
		Vector2 vector2 = Camera.main.WorldToScreenPoint(max);
		// WorldToScreenPoint has its origin at the bottom left, GUI at the top left; flipping y
		// turns the board's top edge into the lower edge of the top band.
		vector2.y = (float)Screen.height - vector2.y;
		gUITop.UpperLeft = Vector2.zero;
		gUITop.UpperRight = new Vector2((float)Screen.width, 0f);
		gUITop.LowerLeft = new Vector2(0f, vector2.y);
		gUITop.LowerRight = new Vector2((float)Screen.width, vector2.y);
		gUITop.width = gUITop.UpperRight.x - gUITop.UpperLeft.x;
		gUITop.height = gUITop.LowerRight.y - gUITop.UpperRight.y;
		return gUITop;
	}

	public static Helper.GUIArea GetGUIBottom()
	{
		Helper.GUIArea gUIBottom = new Helper.GUIArea();
		Vector3 min = Board.instance.transform.collider.bounds.min;
		Vector2 vector2 = Camera.main.WorldToScreenPoint(min);
		// Same flip for the board's lower edge, which becomes the upper edge of the bottom band
		// reaching to the screen bottom.
		vector2.y = (float)Screen.height - vector2.y;
		gUIBottom.UpperLeft = new Vector2(0f, vector2.y);
		gUIBottom.UpperRight = new Vector2((float)Screen.width, vector2.y);
		gUIBottom.LowerLeft = new Vector2(0f, (float)Screen.height);
		gUIBottom.LowerRight = new Vector2((float)Screen.width, (float)Screen.height);
		gUIBottom.width = gUIBottom.UpperRight.x - gUIBottom.UpperLeft.x;
		gUIBottom.height = gUIBottom.LowerRight.y - gUIBottom.UpperRight.y;
		return gUIBottom;
	}

	/// <summary>
	/// Returns an int rather than a Direction; unlisted values give -1.
	/// </summary>
	public static int FlipDirection(Direction direction)
	{
		Direction direction1 = direction;
		switch (direction1)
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
		// For any value other than Horizontal or Vertical, picks a random one of 1 or 2, as
		// Range's upper bound is exclusive.
		return (LastDirection)UnityEngine.Random.Range(1, 3);
	}

	public static Vector3 DirectionToVector(Direction direction)
	{
		Vector3 vector3 = Vector3.zero;
		switch (direction)
		{
			case Direction.Up:
			{
				vector3 = Vector3.forward;
				break;
			}
			case Direction.Down:
			{
				vector3 = Vector3.back;
				break;
			}
			case Direction.Left:
			{
				vector3 = Vector3.left;
				break;
			}
			case Direction.Right:
			{
				vector3 = Vector3.right;
				break;
			}
		}
		return vector3;
	}

	/// <summary>
	/// With min 1, max 4: 5 gives 1, 0 gives 4. Above the range it
	/// subtracts max, not the range width, so this wraps cleanly only when min is 1; max 0 never
	/// ends for values above it.
	/// </summary>
	public static int WrapValue(int valueToWrap, int min, int max)
	{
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
			// Russian shrinks by 35%, the listed others by 5%; Chinese, SerboCroatian and unlisted
			// languages keep the width-scaled size.
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.35f);
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			fontSize = Mathf.RoundToInt(fontSize - fontSize * 0.05f);
		}
		return fontSize;
	}

	public static Vector3 HintToDirection(Move hint)
	{
		Vector3 vector3 = Vector3.zero;
		switch (hint.direction)
		{
			case Direction.Up:
			{
				vector3 = Vector3.forward;
				break;
			}
			case Direction.Down:
			{
				vector3 = Vector3.back;
				break;
			}
			case Direction.Left:
			{
				vector3 = Vector3.left;
				break;
			}
			case Direction.Right:
			{
				vector3 = Vector3.right;
				break;
			}
		}
		return vector3;
	}

	public static float HintToRotationAngle(Direction hintDirection)
	{
		float single = 0f;
		switch (hintDirection)
		{
			case Direction.Up:
			{
				single = -90f;
				break;
			}
			case Direction.Down:
			{
				single = 90f;
				break;
			}
			case Direction.Left:
			{
				single = 180f;
				break;
			}
			case Direction.Right:
			{
				single = 0f;
				break;
			}
		}
		return single;
	}

	public static Vector3 Position2Dto3D(Vector2 position2D)
	{
		// Maps 2D x,y onto the ground plane as x,z at a fixed height of 1.
		return new Vector3(position2D.x, 1f, position2D.y);
	}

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
