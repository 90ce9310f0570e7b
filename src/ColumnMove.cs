/*
 * Moves a column pair up and down and sets the gap between its halves. Run as a coroutine,
 * StartMove steps the position half a unit per second. It reverses only when it rises above max or
 * drops to min or below, and keeps its direction in between. Clearing move ends it on its next
 * frame. ReloadColumn places the halves at plus and minus the ColumnZone pref, so the default 5
 * leaves ten units between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColumnMove : MonoBehaviour {
    //Колонны движущиеся вверх вниз
    public float min;         //Позиция низа
    public float max;         //Позиция верха
    public bool move;
    public bool up;

    public Transform columnUp;
    public Transform columnDown;

    void Start () { 
	}


    void Update()
    {
        
    }
    public IEnumerator StartMove()                                                          //Запуск движения колонны
    {
        move = true;
        while (move)
        {
            yield return null;
            //Проверка пределов
            if (transform.position.y > min)                                                 
            {
                if (transform.position.y > max)
                {
                    up = false;
                }
            } else
            {
                up = true;
            }
            
            if (up)                                                                        //Изменение позиции
            {
                transform.position += new Vector3(0, Time.deltaTime/2, 0);
            } else
            {
                transform.position -= new Vector3(0, Time.deltaTime / 2, 0);
            }
            }
    }
    public void ReloadColumn () {
        columnUp.transform.localPosition = new Vector3(0, PlayerPrefs.GetInt("ColumnZone", 5));
        columnDown.transform.localPosition = new Vector3(0, -PlayerPrefs.GetInt("ColumnZone", 5));

    }
}
