/*
 * Pushes the Rigidbody with axis input each physics step and respawns it with a death effect after
 * a fall or an Enemy hit. Reaching a Goal saves level progress, shows the end canvas and sets
 * finished, which stops enemy deaths and repeat goals.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControler : MonoBehaviour
{
    public float speed;
    public GameObject deathpartic;
    public Transform endcanvas;
    public int curlevel = 0;
    public float maxdestroyhight;
    private Vector3 input;
    private Rigidbody rb;
    private Vector3 spawn;
    private float maxspeed = 5f;
   

    private bool finished = false;
   
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        spawn = transform.position;
    }

    // Called once per physics step
    void FixedUpdate()
    {
         input = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
         // Speed is checked before the push, so one step can carry the body a little past 5.
         if(rb.velocity.magnitude <= maxspeed)
         {
         
        rb.AddForce(input*speed);
        
         }

        if(transform.position.y < -maxdestroyhight)
        {
            Die();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag == "Enemy")
        {
          if(finished) return;
          Die();
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Goal" && !finished)
        {
            
            int levelReached = PlayerPrefs.GetInt("Test_A_Level",1);
            // With curlevel 1 and a stored 1, curlevel becomes 2 and is saved; finishing a lower
            // level never lowers the stored value.
            curlevel ++;
            if(curlevel > levelReached)
            {    
            PlayerPrefs.SetInt("Test_A_Level",curlevel);
            }
            endcanvas.gameObject.SetActive(true);
            finished = true;
        }
    }
    void Die()
    {
            Instantiate(deathpartic,transform.position,Quaternion.identity);
            transform.position = spawn;
    }
}
