/*
 * Explosion area that damages each Enemy entering its trigger while that enemy still has health.
 * An enemy that survives the hit is knocked back horizontally at VelocityFightOff. After 0.7 s its
 * horizontal velocity is set back to zero.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
    public int Damage;
    public float VelocityFightOff;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            BaseHealth baseHealth = col.gameObject.GetComponent<BaseHealth>();
            if (baseHealth.CurrentHealth > 0)
            {
                baseHealth.TakeDamage(Damage);
                if(baseHealth.CurrentHealth > 0)
                {
                    Rigidbody2D rbEnemy = col.gameObject.GetComponent<Rigidbody2D>();
                    rbEnemy.velocity = new Vector2(VelocityFightOff, rbEnemy.velocity.y);
                    StartCoroutine(CoStopFightOff(rbEnemy));
                }              
                
            }

        }
    }
    IEnumerator CoStopFightOff(Rigidbody2D _rbEnemy)
    {
        // WaitForSeconds uses scaled time, and the coroutine runs on this object, so pausing
        // delays the stop and destroying the explosion first cancels it.
        yield return new WaitForSeconds(0.7f);
        _rbEnemy.velocity = new Vector2(0, _rbEnemy.velocity.y);
    }
}
