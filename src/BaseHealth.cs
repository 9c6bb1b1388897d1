using UnityEngine;

/// <summary>
/// Health of anything that can be hit; at 0 or below it dies and leaves the field.
/// </summary>
public class BaseHealth : MonoBehaviour
{
    public int CurrentHealth;

    public virtual void TakeDamage(int _damage)
    {
        CurrentHealth -= _damage;
        if (CurrentHealth <= 0)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        CurrentHealth = 0;
        Destroy(gameObject);
    }
}
