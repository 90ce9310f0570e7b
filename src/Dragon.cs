/*
 * Gives each follower dragon the same collision rules as the lead Bird, acting on Bird's shared
 * static lives and on the Bird component found on Drag. Any follower that touches an obstacle
 * costs the whole flock a life, and at zero it ends the run the same way.
 */
using UnityEngine;


public class Dragon : MonoBehaviour {            //Для драконов. То же что и у птицы но для той используется компонент    					
	public GameObject Drag;

    // Update is called once per frame
    void Update () {
	
	}
    //Триггер столкновения 
    void OnTriggerEnter2D(Collider2D other)
	{
		if (Drag.GetComponent<Bird> ().isDead) {
			return;
		}
		if (other.tag == "Dead") {
			Bird.live--;
			Drag.GetComponent<Bird> ().Dead ();
			other.enabled = false;
		}
		if (other.tag == "Scenery") {
			Bird.live = 0;
			Drag.GetComponent<Bird> ().Dead ();
		}
	
		if (Bird.live <= 0) {
      		if (Drag != null)
      		{
				for (int i = 0; i < Drag.GetComponent<Bird>().Dragon.Length; i++) {
					Drag.GetComponent<Bird> ().Dragon [i].GetComponent<PolygonCollider2D> ().isTrigger = false;
				}      
			}
			Destroy (Drag, 3);
			Drag.GetComponent<Bird> ().rb2d.velocity = Vector2.zero;
			Drag.GetComponent<Bird> ().isDead = true;
			GameControl.instance.BirdDied ();
		}
	}
}
