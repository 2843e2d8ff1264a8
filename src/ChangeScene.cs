/*
 * Quits the running application when a UI control calls exittodesc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    
    public void exittodesc()
    {
        Application.Quit();
    }
}
