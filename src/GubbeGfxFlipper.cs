using UnityEngine;

public class GubbeGfxFlipper: MonoBehaviour
{
    bool faceRight;
    Rigidbody2D rb2d;
    SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        this.rb2d = GetComponent<Rigidbody2D>();
        this.sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The 0.5 deadzone stops the sprite flickering at near-zero speed; flipX true means facing
        // right.
        if( ! this.faceRight && this.rb2d.velocity.x > 0.5 )
        { 
             this.sr.flipX = true;
             this.faceRight = true;
        }
        else if( this.faceRight && this.rb2d.velocity.x < -0.5 )
        { 
             this.sr.flipX = false;
             this.faceRight = false;
        }
    }
}
