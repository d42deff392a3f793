using UnityEngine;

public class Jumper: MonoBehaviour
{
    public float runSpeed = 4;
    public float jumpSpeed = 8;
    Rigidbody2D rb2d;

    // Start is called before the first frame update
    void Start()
    {
        this.rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 velocity = this.rb2d.velocity;
        velocity.x = ( Input.GetKey( KeyCode.RightArrow ) ? this.runSpeed : 0 ) - ( Input.GetKey( KeyCode.LeftArrow ) ? this.runSpeed : 0 );
        // Standing means no vertical speed.
        if( Input.GetKeyDown( KeyCode.UpArrow ) && velocity.y == 0 )
        {
            velocity.y = this.jumpSpeed;
        }
        this.rb2d.velocity = velocity;
    }
}
