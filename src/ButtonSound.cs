/*
 * Plays one click sound for every Button in the scene. Start creates a dedicated AudioSource,
 * loads the clip from Resources, and adds PlaySuaraKlik as a click listener on each Button it
 * finds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonSound : MonoBehaviour
{
    private AudioClip suaraKlik;
    private AudioSource audioSource;

    void Start()
    {
        // Buat AudioSource otomatis
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.loop = false;
        audioSource.volume = 1f;

        // Load dari Resources/Audio
        suaraKlik = Resources.Load<AudioClip>("Audio/suara_klik");

        if (suaraKlik == null)
            Debug.LogWarning("⚠️ suara_klik tidak ditemukan!");

        // Pasang ke semua tombol
        Button[] semuaTombol = FindObjectsOfType<Button>(true);
        foreach (Button tombol in semuaTombol)
        {
            tombol.onClick.AddListener(PlaySuaraKlik);
        }
        Debug.Log("✅ ButtonSound siap, " + semuaTombol.Length + " tombol ditemukan");
    }

    void PlaySuaraKlik()
    {
        if (suaraKlik == null) return;
        // Stopping first restarts the clip from the beginning when clicks come quickly.
        audioSource.Stop();
        audioSource.clip = suaraKlik;
        audioSource.Play();
    }
}
