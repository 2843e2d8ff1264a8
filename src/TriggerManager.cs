/*
 * Shows the canvas once for a Player entering this trigger; close hides it, and mainmenu loads the
 * scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerManager : MonoBehaviour
{
    public Transform canvas;

    private bool triggered = false;
    
    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            // triggered is never reset, so entering again after close does not reopen the canvas.
            if(!triggered)
            {
            
            canvas.gameObject.SetActive(true);
            triggered = true;
            }
        }
    }
    public void close()
    {
        canvas.gameObject.SetActive(false);
    }
    public void mainmenu()
    {
        SceneManager.LoadScene(0);
    }
    
}
