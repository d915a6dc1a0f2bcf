/*
 * Mutes or unmutes all game audio and swaps the button icon to match. The state is read from
 * PlayerPrefs key "isMute" in Start and saved on every toggle, so it carries over to later
 * sessions.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour
{
    [Header("Sprite Icon")]
    public Sprite ikonSuaraOn;
    public Sprite ikonSuaraOff;

    private Image ikonGambar;
    private bool sedangMute = false;

    void Start()
    {
        ikonGambar = GetComponentInChildren<Image>();
        if (ikonGambar == null)
            ikonGambar = GetComponent<Image>();

        // Load status mute dari save sebelumnya
        sedangMute = PlayerPrefs.GetInt("isMute", 0) == 1;
        TerapkanStatus();
    }

    public void ToggleMute()
    {
        sedangMute = !sedangMute;
        TerapkanStatus();
        PlayerPrefs.SetInt("isMute", sedangMute ? 1 : 0);
        PlayerPrefs.Save();
    }

    void TerapkanStatus()
    {
        // Mute atau unmute semua AudioSource di scene
        AudioListener.volume = sedangMute ? 0f : 1f;

        // Ganti ikon
        if (ikonGambar != null)
            ikonGambar.sprite = sedangMute ? ikonSuaraOff : ikonSuaraOn;
    }
}
