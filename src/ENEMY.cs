/// <summary>
/// The enemy kinds; each value indexes SpawnerEnemys.EnemyObjects.
/// </summary>
public enum ENEMY
{
    Enemy1,
    Enemy2
}
