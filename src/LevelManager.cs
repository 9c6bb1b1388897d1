/*
 * Holds the per-level enemy lists set in the inspector. It starts one timed spawn per enemy entry
 * for a level. It also records the level's enemy count and the spawn time of its last entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    //Khoi tao list chua cac level
    public List<Level> ListLevel;
    public float TimeSpawnAllEnemyInCurrentLevel;
    public int CountEnemysInLevel;
    private SpawnerEnemys spawnerEnemys;
	// Use this for initialization
	void Start () {
        spawnerEnemys = FindObjectOfType<SpawnerEnemys>();
	}
	

    public void SelectLevel(int _level)
    {
        foreach (Level.Enemy enemy in ListLevel[_level].ListEnemy)
        {
            // The coroutines belong to this component, not to the spawner, which is why stopping
            // this component's coroutines cancels spawns still waiting.
            StartCoroutine(spawnerEnemys.CoSpawnEnemy(enemy.EnemyType, enemy.TimeToStartSpawnThisEnemy));
        }
    }
    public void TimeSpawnAllEnemysInLevel(int _level)
    {
        CountEnemysInLevel = ListLevel[_level].ListEnemy.Count;
        // The last entry's start time becomes the all-spawned time; an empty list throws here
        // because the index becomes -1.
        var enemy = ListLevel[_level].ListEnemy[CountEnemysInLevel-1];
        TimeSpawnAllEnemyInCurrentLevel = enemy.TimeToStartSpawnThisEnemy;
    }
    [System.Serializable]
    public class Level
    {
        public List<Enemy> ListEnemy;
        [System.Serializable]
        public class Enemy
        {
            //chua loai villian
            public ENEMY EnemyType;
            //chua thoi gian bat dau xuat hien villian
            public float TimeToStartSpawnThisEnemy;
        }
    }
}
