/*
 * Shows one level button's best coin count from PlayerPrefs every frame. It unlocks the button
 * once the previous level has a nonzero record.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
    public bool IsUnLock;
    public Text TextCoinVictory;
    public string NameLevel;
    // Update is called once per frame
    void Update()
    {
        SetCoinVictoryInLevel(NameLevel);
        Unlock();
    }
    void SetCoinVictoryInLevel(string nameLevel)
    {
        // NameLevel is the PlayerPrefs key that UIManager writes on victory; a missing key shows
        // 0.
        TextCoinVictory.text = PlayerPrefs.GetInt(nameLevel).ToString();
    }
    void Unlock()
    {
        //Neu level truoc do win thif level nay se mo khoa
        if (PlayerPrefs.GetInt(((int.Parse(NameLevel) - 1)).ToString()) != 0 && IsUnLock == false)
        {
            IsUnLock = true;
            transform.GetChild(1).gameObject.SetActive(true);
            gameObject.GetComponent<Button>().enabled = true;
        }
        // Once this level has its own record, child 1 is hidden, child 0 is shown and the button
        // image becomes fully opaque.
        if(PlayerPrefs.GetInt(NameLevel) != 0)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
