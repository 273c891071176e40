/*
 * Represents one move on the board as a world position and a Direction. It also offers comparisons
 * between moves and a way to show the move as a hint through MessageBox.
 */
using UnityEngine;

public class Move {
    public Vector3 position { get; set; }
    public Vector3 targetBallPosition { get; set; }
    public Direction direction { get; set; }
    public bool hintUsed;

    /// <summary>
    /// The int is cast to the Direction enum without a range check.
    /// </summary>
    public Move(Vector3 position, int direction)
    {
        this.position = position;
        this.direction = (Direction)direction;
    }

    public Move(Vector3 position, Direction direction)
    {
        this.position = position;
        this.direction = direction;
    }

    /// <summary>
    /// Logs the position and then passes this move to MessageBox.instance.ShowHintText.
    /// </summary>
    public void ShowHint()
    {
        Debug.Log(position.ToString());
        MessageBox.instance.ShowHintText(this);
    }

    /// <summary>
    /// Two moves count as equal when both position and direction match. Unity's Vector3 == treats
    /// positions as equal within a very small tolerance.
    /// </summary>
    public bool Equals(Move move)
    {
        if (position == move.position && direction == move.direction)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Only the pairs Left/Right and Up/Down count as opposite. Any other direction value gives
    /// false.
    /// </summary>
    public bool IsDirectionOpposite(Move move)
    {
        if ((move.direction == Direction.Right && this.direction == Direction.Left) || (move.direction == Direction.Left && this.direction == Direction.Right) || (move.direction == Direction.Up && this.direction == Direction.Down) || (move.direction == Direction.Down && this.direction == Direction.Up))
            return true;
        else
            return false;
    }

    public bool IsDirectionVertical()
    {
        if (this.direction == Direction.Up || this.direction == Direction.Down)
            return true;
        else
            return false;
    }

	//Returns a ball at the Move position if there is one. Returns null otherwise
	private Ball GetBallAtPosition()
	{
		for (int b = 0; b < Board.instance.balls.Count; b++) 
		{
			// Each entry of Board.instance.balls is cast to GameObject, and its transform position
			// is compared with the move's position.
			if((Board.instance.balls[b] as GameObject).transform.position == this.position)
				return (Board.instance.balls[b] as GameObject).GetComponent<Ball>();
		}
		return null;
	}
}
