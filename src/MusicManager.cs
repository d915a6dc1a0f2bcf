using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    [Header("Audio")]
    public AudioClip musikMenu;    // musik menu & intro
    public AudioClip musikGame;    // musik kuis & puzzle

    private AudioSource audioSource;
    private string musikAktif = "";

    /// <summary>
    /// Only the first instance survives scene loads. Duplicates in later scenes destroy themselves
    /// before touching audio.
    /// </summary>
    void Awake()
    {
        // Singleton - cuma 1 MusicManager
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // The return skips setup on the duplicate, which is already queued for destruction.
            return;
        }

        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();

        audioSource.loop = true;
        audioSource.volume = 0.2f;
    }

    void OnEnable()
    {
        // sceneLoaded also fires for the scene this object starts in, so its music begins without
        // a separate call. A duplicate, which has no audioSource and is only queued for destruction,
        // does not subscribe.
        if (instance != this) return;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        string sceneName = scene.name;

        // Scenes with any other name keep whatever music is playing.
        if (sceneName == "Intro" || sceneName == "MainMenu")
            PlayMusik("menu");
        else if (sceneName == "Kuis" || sceneName == "Puzzle")
            PlayMusik("game");
    }

    void PlayMusik(string tipe)
    {
        // Kalau musik yang diminta sudah sedang jalan, skip
        if (musikAktif == tipe) return;

        // The type is recorded before the null check, so a missing clip is not retried until the
        // other type plays.
        musikAktif = tipe;
        // Any type other than "menu" selects musikGame.
        AudioClip clip = tipe == "menu" ? musikMenu : musikGame;

        if (clip == null)
        {
            Debug.LogWarning("⚠️ File musik tidak ditemukan: " + tipe);
            return;
        }

        audioSource.clip = clip;
        audioSource.Play();
        Debug.Log("🎵 Play musik: " + tipe + " (" + clip.name + ")");
    }

    public void SetVolume(float volume)
    {
        audioSource.volume = volume;
    }

    public void PauseMusik()
    {
        audioSource.Pause();
    }

    public void ResumeMusik()
    {
        audioSource.UnPause();
    }
}
