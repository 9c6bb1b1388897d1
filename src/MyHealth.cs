/*
 * Player base health that keeps its value in GameManager.MyCurrentHealth. It loads that value on
 * each hit and writes it back afterwards. Reaching zero ends the match in defeat.
 */
using UnityEngine;

public class MyHealth: BaseHealth {

    public override void TakeDamage(int _damage)
    {
        // Reloading from GameManager picks up the resets done by level start and retry.
        CurrentHealth = GameManager.Instance.MyCurrentHealth;
        if (CurrentHealth > 0)
        {
            AudioManager.Instance.PlayEnemyAudio();
            CurrentHealth -= _damage;
            UIManager.Instance.SetTextMyHealth(CurrentHealth);
        }
        // A hit past zero is clamped; 10 health taking 30 damage gives -20, shown and stored as 0,
        // and the defeat panel opens.
        if (CurrentHealth <= 0)
        {
            CurrentHealth = 0;
            UIManager.Instance.SetTextMyHealth(CurrentHealth);
            GameManager.Instance.IsPause = true;
            GameManager.Instance.IsFight = true;
            GameManager.Instance.IsDefeat = true;
            UIManager.Instance.ShowPanelDefeat();
        }
        GameManager.Instance.MyCurrentHealth = CurrentHealth;
    }
}
