/*
 * Keeps a box's repair level in contador and shows sprites[contador]; Fix raises the level and
 * Damage lowers it, and both clamp it to 0..contadorMax-1.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
    public Sprite[] sprites=new Sprite[15];
    public int contador;
    public int contadorMax;
    private int sprIndex;
    SpriteRenderer myRenderer;

    // Start is called before the first frame update
    void Start()
    {
      contador=0;
      sprIndex=0;
      myRenderer=GetComponent<SpriteRenderer>();
      myRenderer.sprite=sprites[sprIndex];
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Fix(int amount){
      contador+=amount;
      // Clamping keeps the sprite index in range; e.g. contadorMax 5, contador 3, Fix(4) gives 7,
      // clamped to 4, which shows sprites[4].
      contador=Mathf.Clamp(contador,0,contadorMax-1);
      myRenderer.sprite=sprites[contador];
    }
    public void Damage(int amount){
      contador-=amount;
      contador=Mathf.Clamp(contador,0,contadorMax-1);
      myRenderer.sprite=sprites[contador];
    }


}
