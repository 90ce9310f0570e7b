/*
 * Holds a player Transform, game and up flags, and a power value; Fly waits one frame on each pass
 * while isGame is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public Transform player;
    public bool isGame;
    public bool up;
    public float upPower;
    
    void Start()
    {
        
    }
     
    void Update()
    {
    }

    IEnumerator Fly()
    {
        while (isGame)
        {
            yield return null;
            if (up)
            {
            }
        }
    }
}
