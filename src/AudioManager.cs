using UnityEngine;

/// <summary>
/// Music and effects, all through one AudioSource; the first AudioManager lives across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null;
    public AudioSource AudioSource;
    //Music
    public AudioClip MenuMusic;
    public AudioClip GamePlayMusic;
    //Effects
    public AudioClip ClickAudio;
    public AudioClip ClickMap;
    public AudioClip MidNightAudio;
    public AudioClip WinAudio;
    public AudioClip CoinAudio;
    public AudioClip DefeatAudio;
    public AudioClip EnemyAudio;
    public AudioClip PiratAudio;
    public AudioClip BombAudio;
    public AudioClip CarabinAudio;
    //One clip per PiratesID
    public AudioClip[] TakePirates;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A second AudioManager, brought by a later scene, goes so the music plays on.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void PlayMenuMusic()
    {
        PlayMusic(MenuMusic);
    }
    public void PlayGamePlayMusic()
    {
        PlayMusic(GamePlayMusic);
    }
    public void NoPlayMusic()
    {
        AudioSource.Stop();
    }
    public void PlayClickAudio()
    {
        AudioSource.PlayOneShot(ClickAudio);
    }
    public void PlayClickMap()
    {
        AudioSource.PlayOneShot(ClickMap);
    }
    public void PlayMidNightAudio()
    {
        AudioSource.PlayOneShot(MidNightAudio);
    }
    public void PlayWinAudio()
    {
        AudioSource.PlayOneShot(WinAudio);
    }
    public void PlayCoinAudio()
    {
        AudioSource.PlayOneShot(CoinAudio);
    }
    public void PlayDefeatAudio()
    {
        AudioSource.PlayOneShot(DefeatAudio);
    }
    public void PlayEnemyAudio()
    {
        AudioSource.PlayOneShot(EnemyAudio);
    }
    public void PlayPiratAudio()
    {
        AudioSource.PlayOneShot(PiratAudio);
    }
    public void PlayTakePirart(int _piratesID)
    {
        AudioSource.PlayOneShot(TakePirates[_piratesID]);
    }
    public void PlayBombAudio()
    {
        AudioSource.PlayOneShot(BombAudio);
    }
    public void PlayCarabinAudio()
    {
        AudioSource.PlayOneShot(CarabinAudio);
    }

    /// <summary>
    /// Flips the saved Sound value between 0 (on) and 1 (muted).
    /// </summary>
    public void ChangeSettingAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    void PlayMusic(AudioClip _clip)
    {
        AudioSource.clip = _clip;
        AudioSource.Play();
    }
}
