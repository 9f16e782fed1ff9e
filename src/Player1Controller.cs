/*
 * Drives player one from keyboard and joystick 1 input. Update handles jumping, ground detection
 * by a circle overlap at groundCheck, facing and horizontal velocity. Staying in a trigger tagged
 * "Escalera" or "Cubo" switches to climbing, and leaving it restores gravity scale 1. isFixing
 * carries a fix press from Update to OnTriggerStay2D, which spends it on the box's BoxController.
 */
using UnityEngine;

public class Player1Controller : MonoBehaviour
{
    Rigidbody2D myRB;
    SpriteRenderer myRenderer;
    Animator myAnim;
    /// <summary>
    /// When false, Update skips jumping and input and only zeroes horizontal velocity.
    /// </summary>
    bool canMove=true;
    bool facingRight=true;
	int numberJumps=1;
	float groundCheckRadius=.20f;
	
	public AudioClip Walk;
	public AudioClip Fix;
	public AudioClip Damage;
	public AudioClip Climb;
    public bool onStairs;
    public int fixAmount;
    public float maxSpeed;
    public float xSpeed;
    public float ySpeed;

    /// <summary>
    /// Set on the press frame and kept while onStairs is true, so a press is not lost before the
    /// trigger runs.
    /// </summary>
    private bool isFixing;

    //Para el salto
    private bool grounded;
    public LayerMask groundLayer;
    public Transform groundCheck;
    public float jumpPower;
	private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
      myRB=GetComponent<Rigidbody2D>();
      myRenderer=GetComponent<SpriteRenderer>();
      myAnim=GetComponent<Animator>();
	  audioSource=GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
				
				//La pulsacion se guarda hasta que OnTriggerStay2D la use
				isFixing = Input.GetKeyDown("joystick 1 button 0") || (isFixing && onStairs);
				if (canMove && grounded && Input.GetAxis("Jump")>0){
					myAnim.SetBool("isGrounded",false);
					// Vertical velocity is zeroed before the impulse so jump height does not
					// depend on current fall or rise speed.
					myRB.velocity= new Vector2(myRB.velocity.x, 0);
					myRB.AddForce(new Vector2(0,jumpPower),ForceMode2D.Impulse);
					grounded = false;
			}
			
          // True when a collider on groundLayer lies within 0.2 units of groundCheck; the jump
          // check above uses last frame's value.
          grounded=Physics2D.OverlapCircle(groundCheck.position,groundCheckRadius,groundLayer);
          myAnim.SetBool("isGrounded",grounded);
		  
		  float input = Input.GetAxis("Horizontal");
		  
		  if (canMove){
      if(input>0 && !facingRight){Flip();}
			else if( input<0 && facingRight){Flip();}
		
		
			if(myRB.velocity.y < -0.3 && myRB.velocity.y > 0.3){
			myRB.velocity=new Vector2(input*maxSpeed,0);
			audioSource.PlayOneShot(Walk);
			} else {
				// Vertical velocity is kept so gravity and jumps continue; e.g. input 0.5 with
				// maxSpeed 8 gives x velocity 4.
				myRB.velocity=new Vector2(input*maxSpeed,myRB.velocity.y);}
		myAnim.SetFloat("HorizontalSpeed",Mathf.Abs(myRB.velocity.x));
		
		}
		else {
			myRB.velocity=new Vector2(0,myRB.velocity.y);
		}
	
    }

    void Flip(){
      facingRight=!facingRight;
      myRenderer.flipX=!myRenderer.flipX;
    }
	
	public void toggleCanMove(){
		canMove = !canMove;
	}
	
	
	private void OnCollisionEnter2D(Collision2D collision){
		//Este bool simplemente indica si collider en la colision es la misma que la que se testea en la condicional
		var isWeapon = collision.collider.tag == "weapon";
		var isItem = collision.collider.tag == "item";
		
		if (collision.collider.tag =="Escalera"){
          onStairs=true;
          myAnim.SetBool("IsClimbing",onStairs);
        }
		
		if (collision.collider.tag =="Cubo"){
          onStairs=true;
          myAnim.SetBool("IsClimbing",onStairs);
        }
	}
	
	
    void OnTriggerStay2D(Collider2D other){
        if ((other.tag=="Escalera")||(other.tag=="Cubo")){
          onStairs=true;
          myAnim.SetBool("IsClimbing",onStairs);
          // Input beyond 0.6 either way climbs at maxSpeed; inside that dead zone the body stops
          // and gravity goes to 0 so it hangs. VerticalSpeed is read before the new velocity is
          // set.
          if(Input.GetAxis("Vertical")>0.6){
            myAnim.SetFloat("VerticalSpeed",Mathf.Abs(myRB.velocity.y));
            myRB.velocity= new Vector2(0, maxSpeed);
            }
            else if(Input.GetAxis("Vertical")<-0.6){
              myAnim.SetFloat("VerticalSpeed",Mathf.Abs(myRB.velocity.y));
              myRB.velocity= new Vector2(0, -maxSpeed);
              }
              else{
                myAnim.SetFloat("VerticalSpeed",Mathf.Abs(myRB.velocity.y));
                myRB.velocity= new Vector2(0,0);
                myRB.gravityScale=0;
              }
              // Clearing isFixing makes one press repair once, by fixAmount, though this callback
              // runs every physics step.
              if ((other.tag=="Cubo")&& isFixing){
                isFixing=false;
                other.gameObject.GetComponent<BoxController>().Fix(fixAmount);
                myAnim.SetTrigger("FixWhileClimbing");
				audioSource.PlayOneShot(Fix);
                }
        }
    }
    void OnTriggerExit2D(Collider2D other){
      if ((other.tag=="Escalera")||(other.tag=="Cubo")){
        myRB.gravityScale=1;
        onStairs=false;
        myAnim.SetBool("IsClimbing",onStairs);
		audioSource.PlayOneShot(Climb);
      }
    }
}
