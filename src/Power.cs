/*
 * Trigger handler that tests whether the entering object is tagged Pirates.
 */
using UnityEngine;

public class Power : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Pirates")
        {
        }
    }
}
