/*
 * Recycles the columns that the scene places: every spawn seconds, while the game is not over, the
 * next one in the pool moves to spawnX at a random height between min and max, with the colliders
 * of its halves enabled again after a hit. speed and spawn are static, ramped by
 * GameControl.BirdScored and reset by GameUI.Restart; the scroll speed that ScrollingObject reads
 * follows speed. Columns with a ColumnMove get the ColumnZone gap and start moving here.
 */
using UnityEngine;

public class ColumnPool : MonoBehaviour {
	public static float speed = 1.5f;						//Скорость колонн
	public static float spawn = 3f;							//Время между появлениями колонн

	public GameObject[] columns;							//Колонны пула
	public float spawnX = 10f;								//Позиция появления по x
	public float min = -1f;									//Нижняя позиция колонны
	public float max = 3.5f;								//Верхняя позиция колонны

	private int current = 0;								//Следующая колонна
	private float timeSinceLastSpawned;

	void Start () {
		ReloadColumnsZone ();
		for (int i = 0; i < columns.Length; i++) {
			ColumnMove move = columns [i].GetComponent<ColumnMove> ();
			if (move != null) {
				StartCoroutine (move.StartMove ());
			}
		}
	}

	void Update () {
		GameControl.instance.scrollSpeed = -speed;
		timeSinceLastSpawned += Time.deltaTime;
		if (GameControl.instance.gameOver == false && timeSinceLastSpawned >= spawn) {
			timeSinceLastSpawned = 0;
			columns [current].transform.position = new Vector2 (spawnX, Random.Range (min, max));
			Collider2D[] colliders = columns [current].GetComponentsInChildren<Collider2D> ();
			for (int i = 0; i < colliders.Length; i++) {
				colliders [i].enabled = true;
			}
			current = (current + 1) % columns.Length;
		}
	}

	public void ReloadColumnsZone () {
		for (int i = 0; i < columns.Length; i++) {
			ColumnMove move = columns [i].GetComponent<ColumnMove> ();
			if (move != null) {
				move.ReloadColumn ();
			}
		}
	}
}
