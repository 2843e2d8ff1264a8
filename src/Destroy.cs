using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float lifetime = 0f;

    // Start is called before the first frame update
    void Start()
    {
        // With lifetime 0 the object is destroyed at the end of the first frame.
        Destroy(gameObject,lifetime);
    }
    
}
