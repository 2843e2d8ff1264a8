/*
 * Moves this object in a loop through the EnemyPoints waypoints at speed units per second;
 * touching an Enemy-tagged collider spawns the death effect and puts it back at the first
 * waypoint.
 */
using UnityEngine;

public class MenuBackgroundControler : MonoBehaviour
{
    public GameObject deathpartic;
    public Transform[] EnemyPoints;
    public float speed;
    private Vector3 spawn;
    private int CurrentPoint;
    // Start is called before the first frame update
    void Start()
    {
         transform.position = EnemyPoints[0].position;
         spawn = transform.position;
         CurrentPoint = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards lands exactly on the target once it is within one step, so exact equality
        // marks arrival, and wrapping to zero repeats the route.
        if(transform.position == EnemyPoints[CurrentPoint].position)
        {
            CurrentPoint ++;
        }
        if(CurrentPoint >= EnemyPoints.Length)
        {
            CurrentPoint = 0;
        }

        
      transform.position = Vector3.MoveTowards(transform.position,EnemyPoints[CurrentPoint].position,speed*Time.deltaTime);
    }
    void OnCollisionEnter(Collision collision)
    {
        
        if(collision.transform.tag == "Enemy")
        {
            Die();
        }
    }
    void Die()
    {
        Instantiate(deathpartic,transform.position,Quaternion.identity);
        transform.position = spawn;
    }
}
