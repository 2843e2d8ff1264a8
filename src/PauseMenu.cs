/*
 * Return or openmenu shows the menu canvas, closemenu hides it, and returntomenu loads the scene
 * named Load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public Transform menucanvas;
    // Update is called once per frame
    void Update()
    {
        // Return can only open the canvas; hiding it again needs closemenu.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            menucanvas.gameObject.SetActive(true);
        }
    }
    public void openmenu()
    {
        menucanvas.gameObject.SetActive(true);
    }
    public void closemenu()
    {
        menucanvas.gameObject.SetActive(false);
    }
    public void returntomenu()
    {
        SceneManager.LoadScene("Load");
    }
}
