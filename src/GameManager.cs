/*
 * Holds the shared match state that the other scripts read and write through the static Instance:
 * pause, fight, drag and victory or defeat flags, player health, the pirate-buying coin pool and
 * the fight clock. While a fight runs unpaused it advances the clock and adds coins. Every frame
 * it checks for victory, which shows the victory panel and an ad.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    //Param
    public LevelManager levelManager;
    public bool IsPause;
    public bool IsFight;
    public bool IsDragCharacter;
    public bool isVictory;
    public bool IsDefeat;
    public string LightWayName;
    public int MyMaxHealth;
    public int MyCurrentHealth;
    public int CurrentEnemy;
    public int CoinBuyPirates;
    public int CoinUnlockPirates;
    public int EnemyDie;
    //Coins begin level
    public int[] CoinsBeginLevel;
    // Drop Rate Item
    public int[] DropRateItem;
    //Timmer
    public float timer; 
    private float timeOneSecond;

    void Awake()
    {
        // The first instance to wake becomes Instance; any later one keeps running but is not
        // reachable through Instance.
        if (instance == null)
        {
            instance = this;
        }
    }

    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        MyCurrentHealth = MyMaxHealth;
        UIManager.Instance.SetTextMyHealth(MyCurrentHealth);
        CoinUnlockPirates = PlayerPrefs.GetInt("CoinUnlockPirates");
    }

    // Update is called once per frame
    void Update()
    {
        if (IsFight && !IsPause)
        {
            timer += Time.deltaTime;
            timeOneSecond += Time.deltaTime;
            AddCoinBuyPirates();
        }
        Victory();

    }
    public void Victory()
    {
        // Victory needs a running, unpaused fight, a clock past the last enemy's spawn time, no
        // EnemyHealth left in the scene and no earlier victory or defeat; isVictory stops it from
        // firing twice.
        if (IsFight && !IsPause && timer >= levelManager.TimeSpawnAllEnemyInCurrentLevel && FindObjectOfType<EnemyHealth>() == null && !isVictory && !IsDefeat)
        {
            timer = 0;
            isVictory = true;
            Debug.Log("Victory");
            UIManager.Instance.ShowVictory();
            AdsControl.Instance.showAds();

        }
    }

    public void AddCoinBuyPirates()
    {
        // Each time just over a second accumulates the counter resets to 0 and adds 2 coins, so
        // ten seconds of fighting yield close to 20 coins.
        if (timeOneSecond > 1)
        {
            timeOneSecond = 0;
            CoinBuyPirates += 2;
            UIManager.Instance.SetTextCoinBuyPirates(CoinBuyPirates);
        }
    }
}
