/*
 * After waiting 35 seconds of scaled time, gives the sprite a new random color, alpha included, on
 * every frame for as long as the object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorChange : MonoBehaviour
{
    public SpriteRenderer sprite;                               //Только для небольших объектов тк меняет цвет

    void Start()
    {
        StartCoroutine(Change());
    }

    void Update () {
      
    }

    IEnumerator Change()
    {
        yield return new WaitForSeconds(35);
        while (true)
        {
            sprite.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f),Random.Range(0f, 1f));              //Изменение цвета
            yield return null;
        }
    }
}
