/*
 * Button handlers that load named scenes, plus Keluar, which quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigasi : MonoBehaviour
{
    public void GoToMenuUtama()
    {
        SceneManager.LoadScene("MenuUtama");
    }
    public void GoToIntro()
    {
        SceneManager.LoadScene("Intro");
    }
    public void GoToMateri()
    {
        SceneManager.LoadScene("Materi");
    }

    public void GoToRangkuman()
    {
        SceneManager.LoadScene("Rangkuman");
    }

    public void GoToLatihan()
    {
        SceneManager.LoadScene("Latihan");
    }

    public void Keluar()
    {
        // Application.Quit does nothing in the Editor, so the log line is the only sign there that
        // the call was reached.
        Application.Quit();
        Debug.Log("Anda sudah keluar");
    }
}
