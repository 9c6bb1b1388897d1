using UnityEngine;

/// <summary>
/// Health of a level's enemy; its death counts it off the enemies left.
/// </summary>
public class EnemyHealth : BaseHealth
{
    public override void Die()
    {
        base.Die();
        GameManager.Instance.CurrentEnemy--;
        UIManager.Instance.SetTextEnemy(GameManager.Instance.CurrentEnemy);
    }
}
