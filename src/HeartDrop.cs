/*
 * Drops one heart half that falls down the screen and flies to a HUD spot when its player touches
 * it. Left halves belong to the jumper and right halves to the ship. Pieces meet through static
 * counters on GameController, and every two that pair up grant one life.
 */
using UnityEngine;

public class HeartDrop: MonoBehaviour
{
    public static int heartPiecesCollected;
    public static Vector3 heartLeftRestPos;
    public static Vector3 heartRightRestPos;

    public bool isLeftPiece;

    Camera mainCam;
    Camera towerCam;
    Camera spaceCam;

    bool taken;
    bool collected;
    float timeTaken;
    Vector3 posTaken;
    Vector3 myNudge;

    // Start is called before the first frame update
    void Start()
    {
        // posX falls between 0.5 and 8.5. Left pieces mirror it to the negative side, and all
        // pieces start at height 6.
        float posX = 4.5f + ( 8 * Random.value - 4 );
        this.transform.position = new Vector3( isLeftPiece ? ( posX * -1 ) : posX, 6, 0 );


        for( int i = 0; i < Camera.allCameras.Length; ++i )
        {
             if( Camera.allCameras[i].gameObject.name.Equals( "Main Camera" ) )
             {
                 this.mainCam = Camera.allCameras[i];
             }
             else if( Camera.allCameras[i].gameObject.name.Equals( "TowerJumper Camera" ) )
             {
                 this.towerCam = Camera.allCameras[i];
             }    
             else if( Camera.allCameras[i].gameObject.name.Equals( "SpaceShooter Camera" ) )
             {
                 this.spaceCam = Camera.allCameras[i];
             }    
        }


        if( ! this.mainCam )
        {
            print( "Warning: HertDrop unable to locate main camera." );
        }
        else if( ! this.towerCam )
        {
            print( "Warning: HertDrop unable to locate tower camera." );
        }
        else if( ! this.spaceCam )
        {
            print( "Warning: HertDrop unable to locate space camera." );
        }

    }

    // Update is called once per frame
    void Update()
    {
        if( this.taken )
        {
            // If taken, move towards HUD
            float elapseSeconds = Time.time - this.timeTaken;
            // Vector3.Slerp clamps its blend to 1, so with elapsed seconds as the blend the piece
            // reaches its HUD spot after 1 second and stays there.
            this.transform.position = Vector3.Slerp( this.posTaken, myNudge + ( this.isLeftPiece ? HeartDrop.heartLeftRestPos : HeartDrop.heartRightRestPos ), elapseSeconds );
            if( elapseSeconds > 1.1f )
            {
                if( ! this.collected )
                {
                    this.collected = true;

                    if( this.isLeftPiece )
                    {
                        GameController.collectedLeftHeartPieces++;
                    }
                    else
                    {
                        GameController.collectedRightHeartPieces++;
                    }
                }

                // A piece waits at the HUD until it can pair. If left arrives first (left 1, right
                // 0, lifeGet 0), it waits. The right piece then drops right to 0 and raises
                // lifeGet to 1 and removes itself. Next frame the left piece sees lifeGet 1, drops
                // left to 0, and lifeGet reaches 2.
                if( GameController.lifeGet > 0 || ( GameController.collectedLeftHeartPieces > 0 && GameController.collectedRightHeartPieces > 0 ) )
                {
                    if( this.isLeftPiece )
                    {
                        GameController.collectedLeftHeartPieces--;
                        GameController.lifeGet++;
                        Destroy( this.gameObject );
                    }
                    else
                    {
                        GameController.collectedRightHeartPieces--;
                        GameController.lifeGet++;
                        Destroy( this.gameObject );
                    }
    
                    // Destroy takes effect after the frame, so this check still runs for a piece
                    // that has just removed itself.
                    if( GameController.lifeGet >= 2 )
                    {
                        GameController.lifeGet -= 2;
                        GameController.setLives( GameController.getLives() + 1 );

                        SfxMaster.playAudio( SfxMaster.CLIPS.HEART_TO_LIFE );
                    }
                }
            }
        }
        else
        {
            // Move heart downwards
            Vector3 pos = this.transform.position;
            pos.y -= Time.deltaTime * 3;
            this.transform.position = pos;

            // Check if player is near
            GameObject player = isLeftPiece ? GameObject.Find("Jumper(Clone)") : GameObject.Find("Ship(Clone)");
            if (player != null && ! this.taken)
            {
                // The heart goes through the main camera and the player through its own scene
                // camera, so both are compared in screen pixels. The 60 pixel radius scales with
                // screen height, giving 120 at 1100 pixels.
                Vector3 screenPosHeart = this.mainCam.WorldToScreenPoint( pos );
                Vector3 screenPosPlayer = ( this.isLeftPiece ? this.towerCam : this.spaceCam ).WorldToScreenPoint( player.transform.position );
                
                if( Vector3.Distance( screenPosHeart, screenPosPlayer ) < 60 * ( Screen.height / 550f )  )
                {
                    SfxMaster.playAudio( SfxMaster.CLIPS.HEARTPIECE );
                    
                    this.taken = true;
                    this.timeTaken = Time.time;
                    this.posTaken = pos;
                    // Shifts each new piece 0.05 outward for each piece already held on its side,
                    // and the rising sorting order draws it above earlier pieces.
                    this.myNudge = ( ( this.isLeftPiece ? Vector3.left : Vector3.right ) * 0.05f * ( this.isLeftPiece ? GameController.collectedLeftHeartPieces : GameController.collectedRightHeartPieces ) );
                    this.GetComponent<SpriteRenderer>().sortingOrder = 33 + ++HeartDrop.heartPiecesCollected;
                }
            }


            if( pos.y < -6 )
            {
                Destroy( this.gameObject );
            }
        }
    }
}
