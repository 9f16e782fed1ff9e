using UnityEngine;
using UnityEngine.SceneManagement;


public class TrainController : MonoBehaviour
{
    Transform transform;
    public static bool timeToRoll=false;
    public int speed;

    // Start is called before the first frame update
    void Start()
    {
        // This field hides Component.transform and is null until Start runs.
        transform=GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if(timeToRoll){
            // Moves left at speed units per second.
            transform.position= new Vector2(transform.position.x-speed* Time.deltaTime,transform.position.y);
        }
    }

    void OnCollisionEnter2D(Collision2D collision){
        // Game over only when the box hit has been damaged down to 0.
        if(collision.collider.tag=="Cubo" && collision.collider.GetComponent<BoxController>().contador<=0){
            SceneManager.LoadScene("GameOver");
        }

    }
}
