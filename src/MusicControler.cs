/*
 * Keeps this object across scene loads unless another object tagged music already exists.
 */
using UnityEngine;

public class MusicControler : MonoBehaviour
{
    
    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("music");
        if(objs.Length > 1) Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }
}
