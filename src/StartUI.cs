/*
 * Title screen controller. It loads the saved slider values, plays the menu music and opens the
 * settings and about panels. It also moves to the main UI, and Escape quits the game until the
 * main UI has been entered.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{
    public GameObject setting;
    public UISlider soundSlider;
    public UISlider musicSlider;
    public GameObject aboutPanel;
    public GameObject aboutBtn, moregameBtn;
    bool enterMainFlag = false;

    void Start()
    {
        musicSlider.value = DataCenter.Instance.MusicValue;
        soundSlider.value = DataCenter.Instance.SoundValue;
        SoundManager.Instance.PlayMainUIMusic();
        aboutBtn.SetActive(true);
    }

    public void EnterMain()
    {
        // While this flag is set, Escape no longer quits; resetEnterMainFlag clears it.
        enterMainFlag = true;
        UIManager.Instance.mainUI.soundbool = false;
        UIManager.Instance.ShowUI(UIType.Main);
        UIManager.Instance.tabs1.SetActive(true);
        UIManager.Instance.tabs2.SetActive(false);
    }


    void Update()
    {
        if (!enterMainFlag && Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("-----quitGame-------");
            GameManager.QuitGame();
        }
    }
    public void resetEnterMainFlag()
    {
        enterMainFlag = false;
    }

    //游戏设置
    public void GameSetting()
    {
        SoundManager.Instance.PlayOpenUISound(true);

        setting.SetActive(true);
    }
//音量
    public void SetMuisc()
    {
        // Writes the slider value to background source 35 and to the saved setting. Values at or
        // below 0.01 snap to 0, so a slider at 0.005 mutes the music fully.
        SoundManager.Instance.AllBackGroundSounds[35].volume = musicSlider.value;
        DataCenter.Instance.MusicValue = musicSlider.value;
        if (musicSlider.value <= 0.01f)
        {
            DataCenter.Instance.MusicValue = 0;
            SoundManager.Instance.AllBackGroundSounds[35].volume = 0;
        }
    }
    public void SetSonud()
    {
        // Only the stored value changes here; no audio source is touched.
        DataCenter.Instance.SoundValue = soundSlider.value;
        if (soundSlider.value <= 0.01f)
        {
            DataCenter.Instance.SoundValue = 0;
        }
    }
    //游戏说明
    public void GameInfo()
    {
        SoundManager.Instance.PlayOpenUISound(true);
    }
    //关闭
    public void Close()
    {
            SoundManager.Instance.PlayOpenUISound(true);

        setting.SetActive(false);
    }

    //关于
    public void ShowAbout()
    {
        // The about and settings panels replace each other, so opening one hides the other.
        aboutPanel.SetActive(true);
        setting.SetActive(false);
    }
    public void CloseAbout()
    {
        aboutPanel.SetActive(false);
        setting.SetActive(true);
    }

    void OnEnable()
    {
        setting.SetActive(false);

    }
    public void MoreGame()
    {
        GameManager.MoreGame();

    }
}
