/*
 * When a Ball-tagged collider enters one of four named border triggers, clears the board's moving
 * flag, pushes the ball's parent three units further outward, then deactivates that Ball.
 */
using UnityEngine;

public class Border : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){		
		if (other.tag == "Ball") {
			Board.instance.isABallMoving = false;
			if (name == "BorderTop") {	
				other.transform.parent.position += Vector3.forward * 3;
			}else if (name == "BorderBottom") {
				other.transform.parent.position += Vector3.back * 3;
			}
			else if (name == "BorderRight") {
				other.transform.parent.position += Vector3.right * 3;
			}
			else if (name == "BorderLeft") {
				other.transform.parent.position += Vector3.left * 3;
			}
			
			other.transform.parent.GetComponent<Ball>().setInactive();
		}
	}
}
