using UnityEngine;

public class CameraControler : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        // Offset is captured once from the scene layout, so the camera keeps its starting distance
        // and angle to the player.
        offset = transform.position - player.transform.position;
    }

    // LateUpdate is called after update
    void LateUpdate()
    {
        // Done in LateUpdate so the camera follows after the player has moved this frame.
        transform.position = player.transform.position + offset;
    }
}
