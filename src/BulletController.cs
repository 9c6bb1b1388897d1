using UnityEngine;

public class BulletController : MonoBehaviour
{
    /// <summary>
    /// Moves along its local x axis, so the bullet's rotation sets its direction.
    /// </summary>
    public float Speed; //validate value example: 0 < Speed < 5: bullet will move not quit fast and the game will be easy for player
    public int Damage;  //example 10 Damage, 100 maximum HealthPoint, 10 HealthPoint per one bullet hit
    public void Update()
    {
        transform.Translate(Vector3.right * Speed * Time.deltaTime);
    }

    //Condition OnTriggerEnter2D by effected Collider2D
    void OnTriggerEnter2D(Collider2D col)
    {
        //If collider2D's tag same "Enemy", Enemy is GameObject in Game
        if (col.gameObject.tag == "Enemy" )
        {
            //take reference to component BaseHealth of GameObject Enemy
            BaseHealth baseHealth = col.gameObject.GetComponent<BaseHealth>();
            //if Enemy still have more than 0 HealthPoint
            if (baseHealth.CurrentHealth > 0)
            {
                //decrease Enemy health points then if Enemy health points equal or less than 0, Enemy will be Die
                TakeDamageEnemy(baseHealth, col);
                //Destroy this bullet when colliding with Enemy has HealthPoint more than 0, It has 2 meanings Enemy has HealthPoint less than 0 and it can't be colllided
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Override point for bullets that add effects on hit, as BombController does.
    /// </summary>
    public virtual void TakeDamageEnemy(BaseHealth _healthEnemy, Collider2D _col)
    {
        _healthEnemy.TakeDamage(Damage);
    }
}
