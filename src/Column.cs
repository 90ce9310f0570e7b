/*
 * Scores a pass through GameControl when the Bird enters while lives remain.
 */
using UnityEngine;


public class Column : MonoBehaviour {             //Колонны добавления очков
					
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.GetComponent<Bird> () != null && Bird.live>=1) {
			GameControl.instance.BirdScored ();
		}
	}
    

}
