using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
    public Button[] buttons;
    private int score;
    // Start is called before the first frame update
    void Start()
    {
        // Defaults to 1 so the first level is always unlocked on a fresh install.
        int levelReached = PlayerPrefs.GetInt("Test_A_Level",1);
        for (int i =0; i<buttons.Length;i++)
        {
            // Button i opens level i + 1; e.g. levelReached 2 leaves buttons 0 and 1 usable.
            if(i + 1 > levelReached)
            buttons[i].interactable = false;
        }
    }
}
