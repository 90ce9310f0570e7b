/*
 * Turns this object about its Z axis by one degree per frame, raising or lowering the angle
 * depending on right, after a 35-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public bool right;

    void Start()
    {
        StartCoroutine(rotate());
    }
     
    void Update()
    {

    }

    IEnumerator rotate()
    {
        yield return new WaitForSeconds(35);
        while (true)
        {
            if (right)
            {
                transform.eulerAngles += new Vector3(0,0,1);
            }
            else
            {
                transform.eulerAngles -= new Vector3(0, 0, 1);
            }
            // The step is per frame, so the speed depends on frame rate: at 60 frames per second
            // it turns 60 degrees each second.
            yield return null;
        }
    }
}
