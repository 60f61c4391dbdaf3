/*
 * Restores the saved sound and music on/off states from PlayerPrefs and applies them to the toggle
 * buttons and audio sources. Button clicks flip the states and save them. A status of 1 means on
 * and 0 means off, while the button state is the inverse, 0 for on and 1 for off. Sources tagged
 * "Music" are muted at Start and get their real volume 0.2 seconds later through Start1.
 */
using UnityEngine;

public class AudioSettings : MonoBehaviour {
    /// <summary>
    /// Static, so the status carries across scene loads; 1 is used when no saved key exists.
    /// </summary>
    private static int  soundStatus =1;
    private static int musicStatus = 1;
    public AudioSource[] musics;

    public UIStateToggleBtn soundButton;
    public UIStateToggleBtn musicButton;
    internal static float soundEffectVolume = 1;
    internal static float musicVolume = 1;
    public float baseMusicVolume = .4f;

    void Awake() {
        (GameObject.Find("UIManager").GetComponent("UIManager") as UIManager).pointerType = UIManager.POINTER_TYPE.TOUCHPAD;
    }

    // Use this for initialization
    void Start() {
        soundStatus = PlayerPrefs.GetInt("Sound Status", soundStatus);
        musicStatus = PlayerPrefs.GetInt("Music Status", musicStatus);
        GameObject[] temp = GameObject.FindGameObjectsWithTag("Music");
        musics = new AudioSource[temp.Length];
        for (int i = 0; i < temp.Length; i++) {
            musics[i] = temp[i].GetComponent<AudioSource>();
            musics[i].volume = 0;
        }
        // Until this delayed call runs, the tagged music sources stay at volume 0.
        Invoke("Start1", .2f);
    }
    void Start1() {
        SetInitialSoundSettings();
    }
    private void SetInitialSoundSettings() {
        if (soundStatus == 0) {
            // Only the off case sets the sound button; when sound is on, the button keeps whatever
            // state it starts in.
            soundButton.SetState(1);
            soundEffectVolume = 0;
        }
        else{
            soundEffectVolume = 1;
        }
        // SetSoundSettings sets every source that has a clip to the effect volume, tagged music
        // included. The music loop below therefore has to run after it.
        SetSoundSettings();
        if (musicStatus == 1) {
            musicButton.SetState(0);
            musicVolume = baseMusicVolume;
        }
        else {
            musicButton.SetState(1);
            musicVolume = 0;
        }
        for (int i = 0; i < musics.Length; i++) {
            musics[i].volume = musicVolume;
        }
    }
    internal void MusicONOFFButtonClicked() {
        if (musicStatus == 1) {
            musicButton.SetState(1);
            musicStatus = 0;
            musicVolume = 0f;
        }
        else{
            musicButton.SetState(0);
            musicStatus = 1;
            musicVolume =baseMusicVolume;
        }
        for (int i = 0; i < musics.Length; i++) {
            musics[i].volume = musicVolume;
        }
        PlayerPrefs.SetInt("Music Status", musicStatus);
    }
    internal void SoundONOFFButtonClicked() {
        if (soundStatus == 1) {
            soundButton.SetState(1);
            soundStatus = 0;
            soundEffectVolume = 0;
        }
        else{
            soundButton.SetState(0);
            soundStatus = 1;
            soundEffectVolume = 1;
        }
        SetSoundSettings();
        // Music volume is reapplied because SetSoundSettings just overwrote the music sources with
        // the effect volume.
        for (int i = 0; i < musics.Length; i++) {
            musics[i].volume = musicVolume;
        }
        PlayerPrefs.SetInt("Sound Status", soundStatus);
    }
    internal static void SetSoundSettings() {
        AudioSource[] temp = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
        for (int i = 0; i < temp.Length; i++) {
            // Sources with no clip assigned are left at their current volume.
            if (!temp[i].clip)
                continue;
            temp[i].volume = soundEffectVolume;
        }
    }
}
