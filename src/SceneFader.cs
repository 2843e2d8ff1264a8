using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneFader : MonoBehaviour
{
    public Image img;
    public AnimationCurve curve;
    void Start()
    {
        StartCoroutine(FadeIn());
    }
    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }
    /// <summary>
    /// Fades a black overlay from the curve's end value to its start when the scene begins; FadeTo
    /// fades it the other way, then loads the named scene.
    /// </summary>
    IEnumerator FadeIn()
    {
        // The fade-in reads the curve from time 1 back to 0 and the fade-out from 0 to 1, each
        // over about a second; the last frame can step slightly past the end.
        float t = 1f;
        while(t > 0f)
        {
            t -= Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f,0f,0f,a);
            yield return 0;
        }
    }
    IEnumerator FadeOut(string scene)
    {
        float t = 0f;
        while(t < 1f)
        {
            t += Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f,0f,0f,a);
            yield return 0;
        }
        SceneManager.LoadScene(scene);
    }
    
}
