/*
 * Sets its body's velocity every frame to GameControl.scrollSpeed times speedMpd along x, and to
 * zero once the game is over.
 */
using UnityEngine;

public class ScrollingObject : MonoBehaviour {

	private Rigidbody2D rb2d;

    public float speedMpd = 1.0f;       //Растояния до неба и земли

	void Start()
	{
		rb2d = GetComponent<Rigidbody2D> ();
	}
	void Update () {
		if (GameControl.instance.gameOver == true) {
			rb2d.velocity = Vector2.zero;
		} else {
			rb2d.velocity = new Vector2 (GameControl.instance.scrollSpeed * speedMpd, 0);
		}
	}
}
