using UnityEngine;
using System.Collections;

public class SpawnerEnemys : MonoBehaviour
{

    //ArrayOfEnemyTypeInLevel
    public GameObject[] EnemyObjects;
    //danh vi tri xuat hien villian
    public Vector3[] SpawnPosition;

    /// <summary>
    /// Waits the given delay, then spawns one enemy at a random spawn point; the enum value indexes
    /// EnemyObjects.
    /// </summary>
    public IEnumerator CoSpawnEnemy(ENEMY _enemyType, float _TimeToStartSpawnThisEnemy)
    {
        //Khi bat dau spawn villian thi phai doi n giay, n = _TimeToStartSpawnThisEnemy
        yield return new WaitForSeconds(_TimeToStartSpawnThisEnemy);
        // Random.Range with int bounds excludes the upper bound, so every index of SpawnPosition
        // can be picked.
        Instantiate(EnemyObjects[(int)_enemyType], SpawnPosition[Random.Range(0, SpawnPosition.Length)], transform.rotation);
    }

}
