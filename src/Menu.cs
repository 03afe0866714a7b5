/*
 * Character selection screen. Start hides all four characters. Each click handler shows one of
 * them, hides the other three, unfreezes the game and removes the "container" object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject papa, mama, grandmama,grandpapa;
    /// <summary>
    /// `cont` is found by name in Start and is destroyed by whichever handler runs first.
    /// </summary>
    GameObject cont;
    void Start()
    {
        cont = GameObject.Find("container");
        papa.SetActive(false);
        mama.SetActive(false);
        grandpapa.SetActive(false);
        grandmama.SetActive(false);
    }

    void Update()
    {
        
    }

    public void papaClick()
    {
        papa.SetActive(true);
        mama.SetActive(false);
        grandpapa.SetActive(false);
        grandmama.SetActive(false);
        // Gamemanager.Start sets the time scale to 0, so play begins only after a character is
        // picked here.
        Time.timeScale = 1;
        Destroy(cont);
    }

    public void mamaClick()
    {
        papa.SetActive(false);
        mama.SetActive(true);
        grandpapa.SetActive(false);
        grandmama.SetActive(false);
        Time.timeScale = 1;
        Destroy(cont);
    }

    public void gmomClick()
    {
        papa.SetActive(false);
        mama.SetActive(false);
        grandpapa.SetActive(false);
        grandmama.SetActive(true);
        Time.timeScale = 1;
        Destroy(cont);
    }

    public void gdadClick()
    {
        papa.SetActive(false);
        mama.SetActive(false);
        grandpapa.SetActive(true);
        grandmama.SetActive(false);
        Time.timeScale = 1;
        Destroy(cont);
    }
}
