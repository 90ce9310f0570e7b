/*
 * Loops a background tile: once it moves left past minus its collider width, it jumps right by two
 * widths. For example, a tile of width 10 at x -10.1 moves to 9.9.
 */
using UnityEngine;

public class RepeatingBackground : MonoBehaviour {

	private BoxCollider2D groundCollider;
	private float groundHorizontalLength;

	void Awake ()
	{
		groundCollider = GetComponent <BoxCollider2D> ();
		groundHorizontalLength = groundCollider.size.x;
	}

	// Update is called once per frame
	void Update () 
	{
		//Проверка выхода за экран
		if(transform.position.x < -groundHorizontalLength)
			RepositionBackground();
	}

	private void RepositionBackground()
	{
		Vector2 groundOffSet = new Vector2 (groundHorizontalLength * 2f, 0);
		transform.position = (Vector2)transform.position + groundOffSet;
	}
}
