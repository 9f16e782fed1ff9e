/*
 * Trigger zone that drives climbing: while a body tagged "Player" or "Player2" stays inside, that
 * player's vertical axis sets its Rigidbody2D velocity to plus or minus speed, straight up or
 * down, and any other body inside is held still.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{

    public float speed = 6.0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerStay2D(Collider2D other) {
      if (other.tag=="Player" && Input.GetAxis("Vertical")>0){
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,speed);

      }
      else if (other.tag=="Player" && Input.GetAxis("Vertical")<0){
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,-speed);

      }
      else {
        // This branch also zeroes Player2 and untagged bodies. The second block then overrides
        // Player2's velocity, and its last branch skips "Player" so the first block's result
        // stands.
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
      }

      if (other.tag=="Player2" && Input.GetAxis("Vertical Joystick 2")>0){
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,speed);

      }
      else if (other.tag=="Player2" && Input.GetAxis("Vertical Joystick 2")<0){
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,-speed);

      }
      else if (other.tag!="Player") {
        other.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
      }
    }

}
