/*
 * Quits the application when btnQuit is clicked, wiring the listener once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonQuit : MonoBehaviour
{
    public Button btnQuit;

    void Start()
    {
        btnQuit.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }
}
