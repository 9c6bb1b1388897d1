/*
 * Drives the gameplay scene's UI and level flow, reachable through the static Instance. It opens
 * level selection and the unlock panel and starts levels. It handles pause, resume, retry, home
 * and menu. It also runs the fade effects, the first-play tutorial steps, the victory coin award
 * and the sound toggle display. Starting a level resets GameManager's flags, clock, health and
 * coins, asks LevelManager for spawns, and fills the text fields. A PlayerPrefs key named after
 * the zero-based level index stores that level's best coin count. "CoinUnlockPirates" stores the
 * coin total, and "FirtsPlay" stays 0 until the tutorial is finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour
{
    public static UIManager instance = null;
    public LevelManager levelManager;
    //Panel Level
    public GameObject PanelSelectLevel;
    public GameObject PanelUnlockCharacter;
    public GameObject PanelGamePause;
    public GameObject PanelVictory;
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject PanelDefeat;
    public GameObject ButtonSettingAudio;
    public GameObject ButtonSettingAudioGameplay;
    public GameObject PanelTutorialUnlockCharacter;
    public GameObject Knife3;
    public GameObject PanelTutorialClickMap;
    public GameObject Knife2;
    public GameObject PanelTutorial;
    public GameObject PanelTutorial2;
    public GameObject EnemyTutorial;
    //coins
    public GameObject[] CoinsVictory;
    //Text
    public Text TextMyHealth;
    public Text TextCurrentEnemy;
    public Text TextCoinsBuyPirates;
    public Text TextCoinUnlockPiraves;
    /// <summary>
    /// Zero-based; button handlers receive the one-based level and subtract one.
    /// </summary>
    public int CurrentLevel;
    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // The first instance to wake becomes Instance; any later one keeps running but is not
        // reachable through Instance.
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(PlayEffectFadeIn());
        // A missing key reads as 0, so a fresh install shows the unlock tutorial and starts with 2
        // unlock coins saved.
        if(PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            PanelTutorialUnlockCharacter.SetActive(true);
            GameManager.Instance.CoinUnlockPirates = 2;
            PlayerPrefs.SetInt("CoinUnlockPirates", GameManager.Instance.CoinUnlockPirates);
            SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAudioSetting();
    }
    private void UpdateAudioSetting()
    {
        // "Sound" 0 means audio on, and any other value means muted; the buttons dim to 30%
        // opacity when muted.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioManager.Instance.AudioSource.mute = false;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            ButtonSettingAudioGameplay.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            AudioManager.Instance.AudioSource.mute = true;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
            ButtonSettingAudioGameplay.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        }
    }
    public void OnClickButtonUnlockCharacter()
    {

        AudioManager.Instance.PlayClickAudio();
        PanelSelectLevel.SetActive(false);
        PanelUnlockCharacter.SetActive(true);
        SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);
        if(PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            PanelTutorialUnlockCharacter.SetActive(false);
            Knife3.SetActive(true);
        }
    }
    public void OnClickButtonMap()
    {
        AudioManager.Instance.PlayClickMap();
        PanelSelectLevel.SetActive(true);
        PanelUnlockCharacter.SetActive(false);
        if(PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            Knife2.SetActive(true);
            PanelTutorialClickMap.SetActive(false);
        }
    }
    public void OnClickButtonPauseGame()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelGamePause.SetActive(true);
        GameManager.Instance.IsPause = true;
        // A time scale of 0 also freezes every WaitForSeconds coroutine, such as pending enemy
        // spawns and the fade steps, until resume sets it back to 1.
        Time.timeScale = 0;
        //show ads
        AdsControl.Instance.showAds();
    }
    
    public void OnClickButtonRusume()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelGamePause.SetActive(false);
        GameManager.Instance.IsPause = false;
        Time.timeScale = 1;
    }

    public void OnClickButtonHome()
    {

        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.PlayMenuMusic();
        // Reloading the scene while paused would leave it frozen, so time scale is restored to 1.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void OnClickButtonRetry()
    {
        AudioManager.Instance.PlayClickAudio();
        GameObject[] Characters = GameObject.FindGameObjectsWithTag("Pirates");
        for (int i = 0; i < Characters.Length; i++)
        {
            Destroy(Characters[i]);
        }

        //destroy all enemies that is in Scence
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Destroy(Enemies[i]);
        }
        //de hp ve max
        GameManager.Instance.MyCurrentHealth = 100;
        PanelGamePause.SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.IsPause = false;
        // Restarts the level, as the retry after victory or defeat does, so its enemy count,
        // coins, health text and clock start over.
        OnClickButtonLevel(CurrentLevel + 1);
    }

    public void SetTextMyHealth(int _myCurrentHealth)
    {
        TextMyHealth.text = _myCurrentHealth.ToString();
    }


    public void OnClickButtonLevel(int _level)
    {
        //Show DefaultCoinsInLevel
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.NoPlayMusic();
        // A button passes 1 for the first level, so CurrentLevel 0 indexes ListLevel and
        // CoinsBeginLevel.
        CurrentLevel = _level - 1;
        // Both fades start together and write to the same panel image every 0.1 s; the fade-in
        // disables the panel after its last step.
        StartCoroutine(PlayEffectFadeOut());
        StartCoroutine(PlayEffectFadeIn());
        //Delay Music
        StartCoroutine(CoDelayTimePlayMusic());
           
        // All match flags and clocks are reset, and the spawns still pending from a retried level
        // stopped, before spawning so the previous level's victory or defeat does not carry over.
        levelManager.StopAllCoroutines();
        GameManager.Instance.timer = 0;
        GameManager.Instance.isVictory = false;
        // On the first run the fight, and so its clock, starts with the spawning in
        // SpawnEnemyCurrentLevel, so victory cannot come before the enemies do.
        GameManager.Instance.IsFight = PlayerPrefs.GetInt("FirtsPlay") != 0;
        GameManager.Instance.IsPause = false;
        PanelSelectLevel.SetActive(false);
        // On the first play no spawns start here; the first successful pirate drop calls
        // SpawnEnemyCurrentLevel instead.
        if(PlayerPrefs.GetInt("FirtsPlay") != 0)
        {
            levelManager.SelectLevel(CurrentLevel);
        }
        // Must run before the enemy text and count are set, because it fills CountEnemysInLevel
        // for this level.
        levelManager.TimeSpawnAllEnemysInLevel(CurrentLevel);
        SetTextEnemy(levelManager.CountEnemysInLevel);
        GameManager.Instance.CurrentEnemy = levelManager.CountEnemysInLevel;
        GameManager.Instance.MyCurrentHealth = GameManager.Instance.MyMaxHealth;
        SetTextMyHealth(GameManager.Instance.MyCurrentHealth);
        HideCoinsVictory();
        // CoinsBeginLevel needs an entry for every level index that can be selected.
        GameManager.Instance.CoinBuyPirates = GameManager.Instance.CoinsBeginLevel[CurrentLevel];
        SetTextCoinBuyPirates(GameManager.Instance.CoinBuyPirates);
        GameManager.Instance.IsDefeat = false;
        if (PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            Knife2.SetActive(false);
            PanelTutorial.SetActive(true);
        }
        Time.timeScale = 1;
    }

    public void SpawnEnemyCurrentLevel()
    {
        GameManager.Instance.IsFight = true;
        levelManager.SelectLevel(CurrentLevel);
    }
    IEnumerator CoDelayTimePlayMusic()
    {
        yield return new WaitForSeconds(0.3f);
        AudioManager.Instance.PlayMidNightAudio();
        yield return new WaitForSeconds(3f);
        AudioManager.Instance.PlayGamePlayMusic();
    }
    void HideCoinsVictory()
    {
        // CoinsVictory needs at least five entries, or this throws an IndexOutOfRangeException.
        for(int i = 0; i < 5; i++)
        {
            CoinsVictory[i].SetActive(false);
        }
    }
    public void SetTextEnemy(int _currentEnemy)
    {
        TextCurrentEnemy.text = _currentEnemy.ToString();
    }

    //Show Victory
    public void ShowVictory()
    {
        AudioManager.Instance.PlayWinAudio();
        PanelVictory.SetActive(true);
        StartCoroutine(CoSetCoinVictory());
    }
    IEnumerator CoSetCoinVictory()
    {
        // One coin per 20 health by integer division; 75 health gives 3 coins and 19 gives none.
        int CountCoins = GameManager.Instance.MyCurrentHealth / 20;
        if(CountCoins > PlayerPrefs.GetInt(CurrentLevel.ToString()) )
        {
            // Only an improvement pays out: a stored best of 2 and a new count of 3 add 1 unlock
            // coin and save 3 as the new best.
            GameManager.Instance.CoinUnlockPirates += ( CountCoins - PlayerPrefs.GetInt(CurrentLevel.ToString()));
            PlayerPrefs.SetInt("CoinUnlockPirates", GameManager.Instance.CoinUnlockPirates);
            SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);
            PlayerPrefs.SetInt(CurrentLevel.ToString(), CountCoins);
        }

        // Coins appear one per scaled second, so CoinsVictory must hold at least CountCoins
        // entries.
        for (int i = 0; i < CountCoins; i++)
        {
            yield return new WaitForSeconds(1);
            CoinsVictory[i].SetActive(true);
            AudioManager.Instance.PlayCoinAudio();
        }
    }

    public void OnClickButtonNext()
    {
        AudioManager.Instance.PlayMenuMusic();
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }
    public void OnClickButtonRetryGame()
    {
        AudioManager.Instance.PlayClickAudio();
        GameObject[] Characters = GameObject.FindGameObjectsWithTag("Pirates");
        for(int i = 0; i < Characters.Length; i++)
        {
            Destroy(Characters[i]);
        }

        //destroy all enemies that is in Scence
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Destroy(Enemies[i]);
        }
        
        PanelVictory.SetActive(false);
        PanelDefeat.SetActive(false);
        // Passing CurrentLevel + 1 restarts the same level, since OnClickButtonLevel subtracts
        // one.
        OnClickButtonLevel(CurrentLevel + 1);
    }
    //Hien thi coins buy Pirates
    public void SetTextCoinBuyPirates(int _coins)
    {
        TextCoinsBuyPirates.text = _coins.ToString();
    }
    public void SetTextCoinUnLockPirates(int _coin)
    {
        TextCoinUnlockPiraves.text = _coin.ToString();
    }

    public IEnumerator PlayEffectFadeIn()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        // Alpha falls from 1.0 to 0 in six steps of 0.2, 0.1 s apart in scaled time, and then the
        // panel is hidden.
        for (float i = 5; i >= 0; i--)
        {
            effectImage.color = new Color(0, 0, 0, i / 5);
            yield return new WaitForSeconds(0.1f);
        }
        PanelEffectFadeInFadeOut.SetActive(false);
    }

    public IEnumerator PlayEffectFadeOut()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        // Alpha rises from 0 to 1.0 in six steps after each 0.1 s wait, and the panel is left
        // active and black.
        for (float i = 0; i <= 5; i++)
        {
            yield return new WaitForSeconds(0.1f);
            effectImage.color = new Color(0, 0, 0, i / 5);
        }
    }

    public void ShowPanelDefeat()
    {
        AudioManager.Instance.PlayDefeatAudio();
        PanelDefeat.SetActive(true);
    }

    public void OnClickBackToMainMenu()
    {
        AudioManager.Instance.PlayClickAudio();
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }

    public void OnClickButtonChangeSettingAudio()
    {
        AudioManager.Instance.ChangeSettingAudio();
    }
    public void OnClickNextTutorial()
    {
        // Fixed world position used for the tutorial enemy.
        Vector3 spawnPos = new Vector3(10f, 0.9f, 0);
        PanelTutorial.SetActive(false);
        Instantiate(EnemyTutorial, spawnPos, transform.rotation);
        PanelTutorial2.SetActive(true);
    }
    /// <summary>
    /// Also used by DragHander on the first successful drop to close every tutorial panel at once.
    /// </summary>
    public void HideAllToturial()
    {
        PanelTutorialUnlockCharacter.SetActive(false);
        Knife3.SetActive(false);
        PanelTutorialClickMap.SetActive(false);
        Knife2.SetActive(false);
        PanelTutorial.SetActive(false);
        PanelTutorial2.SetActive(false);
    }
}
