/*
 * Switches among three menu panels, keeping exactly one active after each call, and starts the
 * quiz or puzzle scene. The chosen category and level are stored in PlayerPrefs under "kategori"
 * and "level", which keeps them available after the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject panelPilihMenu;
    public GameObject panelKategori;
    public GameObject panelLevel;

    void Start()
    {
        panelPilihMenu.SetActive(true);
        panelKategori.SetActive(false);
        panelLevel.SetActive(false);
    }

    public void BukaKategori()
    {
        panelPilihMenu.SetActive(false);
        panelKategori.SetActive(true);
        panelLevel.SetActive(false);
    }

    public void BukaLevel(string kategori)
    {
        // The category is stored here and the level later in MulaiKuis, so a quiz started through
        // the panels has both values set.
        PlayerPrefs.SetString("kategori", kategori);
        panelKategori.SetActive(false);
        panelLevel.SetActive(true);
        panelPilihMenu.SetActive(false);
    }

    public void MulaiKuis(int level)
    {
        PlayerPrefs.SetInt("level", level);
        // The scene loads by name, so it must be in the build settings as "Kuis".
        SceneManager.LoadScene("Kuis");
    }

    public void MulaiPuzzle()
    {
        // No category or level is stored for the puzzle scene.
        SceneManager.LoadScene("Puzzle");
    }

    public void KembaliKeMenu()
    {
        panelPilihMenu.SetActive(true);
        panelKategori.SetActive(false);
        panelLevel.SetActive(false);
    }

    public void KembaliKeKategori()
    {
        panelLevel.SetActive(false);
        panelKategori.SetActive(true);
        panelPilihMenu.SetActive(false);
    }
}
