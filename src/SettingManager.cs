/*
 * Binds three volume sliders to three AudioSources and to a GameSetting object. When Apply is
 * clicked, that object is saved as JSON in gamesetting.json under the persistent data path. On
 * every enable the object is recreated and reloaded from the file, so slider changes that were not
 * applied are lost when the panel reopens.
 */
using System.IO;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class SettingManager : MonoBehaviour
{
    public Slider musicVolumeSlider;
    public Slider musicVolumeSlider1;  
    public Slider musicVolumeSlider2;
    public GameSetting gameSettings;
    public AudioSource musicAudio;
    public AudioSource mainAudio;
    public AudioSource carAudio;
    public Button applyBtn;
    /// <summary>
    /// Listeners are set anew on every enable, so each slider change or Apply click calls its
    /// handler once however often the panel is reopened.
    /// </summary>
    private void OnEnable()
    {
        gameSettings = new GameSetting();
        musicVolumeSlider.onValueChanged.RemoveAllListeners();
        musicVolumeSlider1.onValueChanged.RemoveAllListeners();
        musicVolumeSlider2.onValueChanged.RemoveAllListeners();
        applyBtn.onClick.RemoveAllListeners();
        musicVolumeSlider.onValueChanged.AddListener((float i) => { OnMusicVolumeChange(); });
        musicVolumeSlider1.onValueChanged.AddListener((float i) => { OnMainVolumeChange(); });
        musicVolumeSlider2.onValueChanged.AddListener((float i) => { OnCarVolumeChange(); });
        applyBtn.onClick.AddListener(() => { OnApplyButtonClick(); });
        // Runs after the listeners are attached, so when a stored value differs from a slider's
        // current one, the slider fires its handler and the matching AudioSource takes the saved
        // volume. A value equal to the current one fires nothing.
        LoadSetting();
    }

    public void OnMusicVolumeChange()
    {
        // One chained assignment gives the slider value both to the audio volume and to the
        // setting that will be saved.
        musicAudio.volume = gameSettings.musicVolume = musicVolumeSlider.value;
    }

    public void OnMainVolumeChange()
    {
        mainAudio.volume = gameSettings.musicVolume1 = musicVolumeSlider1.value;
    }

    public void OnCarVolumeChange()
    {
        carAudio.volume = gameSettings.musicVolume2 = musicVolumeSlider2.value;
    }

    public void OnApplyButtonClick()
    {
        SaveSetting();
    }

    public void SaveSetting()
    {
        string jsonData = JsonUtility.ToJson(gameSettings, true);
        File.WriteAllText(Application.persistentDataPath + "/gamesetting.json", jsonData);
    }

    public void LoadSetting()
    {
        // With no file yet, the fresh GameSetting stays in place and the sliders keep their
        // current values.
        if (!File.Exists(Application.persistentDataPath + "/gamesetting.json"))
        {
            return;
        }
        gameSettings = JsonUtility.FromJson<GameSetting>(File.ReadAllText(Application.persistentDataPath + "/gamesetting.json"));
        musicVolumeSlider.value = gameSettings.musicVolume;
        musicVolumeSlider1.value = gameSettings.musicVolume1;
        musicVolumeSlider2.value = gameSettings.musicVolume2;
    }
}
