/*
 * Button handlers that load the MainMenu scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PindahHalaman : MonoBehaviour
{
    // Fungsi pindah ke MainMenu
    public void GoToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void KeluarGame()
    {
        Debug.Log("Game Keluar...");
        Application.Quit();
    }
}
