using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public Transform[] EnemyPoints;
    public float speed;
    private int CurrentPoint;
    // Start is called before the first frame update
    void Start()
    {
         transform.position = EnemyPoints[0].position;
         CurrentPoint = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Exact equality works because MoveTowards lands exactly on the target instead of
        // overshooting it.
        if(transform.position == EnemyPoints[CurrentPoint].position)
        {
            CurrentPoint ++;
        }
        // Wraps back to the first point, so the patrol loops forever; needs at least one point.
        if(CurrentPoint >= EnemyPoints.Length)
        {
            CurrentPoint = 0;
        }

      
      transform.position = Vector3.MoveTowards(transform.position,EnemyPoints[CurrentPoint].position,speed*Time.deltaTime);
    }
}
