/*
 * Starts the menu music on load, loads build index 1 or 2 with a click sound when a button is
 * pressed, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CambioEscena : MonoBehaviour
{
    private void Awake()
    {
        TheAudioManager.instance.PlayMusicMenu();
    }

    public void CambioMenu()
    {
        SceneManager.LoadScene(1);

        TheAudioManager.instance.PlayUIButton();
    }

    public void CambioMenuMP()
    {
        SceneManager.LoadScene(2);

        TheAudioManager.instance.PlayUIButton();
    }

    public void Salir()
    {
        Application.Quit();
    }
}
