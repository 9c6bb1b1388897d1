using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Main menu controller: starts menu music, mirrors the saved sound setting and fades into
/// gameplay.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject ButtonSettingAudio;
    // Use this for initialization
    void Start()
    {
        
        AudioManager.Instance.PlayMenuMusic();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-read each frame so the mute state and button tint follow the saved setting
        // immediately.
        UpdateAudioSetting();
    }

    public void OnClickButtonPlay()
    {
        AudioManager.Instance.PlayClickAudio();
        StartCoroutine(PlayEffectFadeOut());
    }
    public IEnumerator PlayEffectFadeOut()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        // Six steps 0..5 raise alpha by 0.2 every 0.1 s of real time, so the screen reaches full
        // black after about 0.6 s even when a previous scene left time paused.
        for (float i = 0; i <= 5; i++)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            effectImage.color = new Color(0, 0, 0, i / 5);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadScene("GamePlay");
        // Restores normal time in case a previous scene left it paused.
        Time.timeScale = 1f;
    }
    private void UpdateAudioSetting()
    {
        // Sound value 0 means on, any other value muted; an unsaved key reads as 0, so sound
        // defaults to on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioManager.Instance.AudioSource.mute = false;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            AudioManager.Instance.AudioSource.mute = true;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        }
    }
    public void OnClickButtonChangeSettingAudio()
    {
        AudioManager.Instance.ChangeSettingAudio();
        Debug.Log(PlayerPrefs.GetInt("Sound"));
    }
}
