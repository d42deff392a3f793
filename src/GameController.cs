using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// In this file it is initiated where the different scenes are to be placed.
public class GameController: MonoBehaviour
{
    public static float gameStartTimeStamp;
    
    /// <summary>
    /// The start value is replaced in Awake; statics persist across scene reloads, so Awake must
    /// reset every one of them.
    /// </summary>
    static int lives            = 99999;
    static int score = 0;

    static float secUntilHeartDrop = -1;

    public static int collectedLeftHeartPieces = 0;
    public static int collectedRightHeartPieces = 0;

    public static int lifeGet = 0; // Keep track of hearts to make it easier to gather new heart pieces

    static GameObject livesText;
    static GameObject scoreText;
    static GameObject gameOverText;
    public GameObject leftHeartPrefab;
    public GameObject rightHeartPrefab;

    void Awake()
    {
        gameStartTimeStamp = Time.time;

        score = 0;
        lives = 5;
        secUntilHeartDrop = 12;
        collectedLeftHeartPieces = 0;
        collectedRightHeartPieces = 0;
        lifeGet = 0;
        HeartDrop.heartPiecesCollected = 0;
        // Resetting here, before Start, means the restart key gives a clean state.
        Ship.resetStatics();


    }

    // Start is called before the first frame update
    void Start()
    {
        // Marker objects only supply the HUD target positions for heart pieces, then are removed.
        HeartDrop.heartLeftRestPos = GameObject.Find( "heart_left_measure" ).transform.position;
        HeartDrop.heartRightRestPos = GameObject.Find( "heart_right_measure" ).transform.position;
        Destroy( GameObject.Find( "heart_left_measure" ) );
        Destroy( GameObject.Find( "heart_right_measure" ) );

        // Both game halves are loaded on top of this scene, which holds the HUD and this
        // controller.
        SceneManager.LoadScene( "TowerJumper", LoadSceneMode.Additive ); // Loads another scene while stacking it on top of the others.
        SceneManager.LoadScene( "SpaceShooter", LoadSceneMode.Additive ); // Loads another scene while stacking it on top of the others.

        GameController.livesText = GameObject.Find( "LivesText" );
        GameController.scoreText = GameObject.Find( "ScoreText" );
        GameController.gameOverText = GameObject.Find( "GameOverText" );

        GameController.gameOverText.GetComponent<Text>().text = string.Empty; // Game is not over when program has started.

        GameController.setScore( 0 ); // Will update the text UI highscore
        // Setting lives to their own value just refreshes the HUD text.
        GameController.setLives( GameController.getLives() ); // Will update the text UI lives

        if( ! Application.isEditor ) // Ensure that sound only plays in build version
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetKeyDown( KeyCode.KeypadEnter ) || Input.GetKeyDown( KeyCode.Return ) )
        {
            // Reloading Main in Single mode unloads the additive scenes and runs Awake again,
            // which restarts the game.
            SceneManager.LoadScene( "Main", LoadSceneMode.Single );
        }

        if( secUntilHeartDrop > 0 && lives > 0 )
        {
            secUntilHeartDrop -= Time.deltaTime;
            if( secUntilHeartDrop <= 0 )
            {
                // First pair of heart halves drops after 12 s, then one pair every 9 s while lives
                // remain.
                secUntilHeartDrop += 9;
                Instantiate( this.leftHeartPrefab );
                Instantiate( this.rightHeartPrefab );
            }
        }
    }


    public static int getLives()
    {
        return GameController.lives;
    }
    public static int getScore()
    {
        return GameController.score;
    }


    public static void setScore( int amount )
    {
        // Score stays frozen after game over, and before the HUD has been found.
        if( GameController.lives > 0 && GameController.gameOverText ) // Do not update score when game is over
        {
            GameController.score = amount;
            if( GameController.scoreText )
            {
                GameController.scoreText.GetComponent<Text>().text = string.Empty + GameController.score;
            }
        }
    }
    public static void setLives( int amount )
    {
        // Before Start has found the HUD, only the value is stored.
        if( ! GameController.gameOverText )
        {
            GameController.lives = amount; // dont update the ui if game is not focused, since it is uneccessary anyway
            return;
        }
        
        // Once lives reach 0 they can no longer change, so game over is final until reload.
        if( GameController.lives > 0 ) // Do not update lives when game is over
        {
            GameController.lives = amount;
            GameController.livesText.GetComponent<Text>().text = string.Empty + GameController.lives;

            if( GameController.lives == 0 )
            {
                if( GameController.gameOverText )
                {
                    GameController.gameOverText.GetComponent<Text>().text = "Game Over\nPress enter to play again.";
                    SfxMaster.playAudio( SfxMaster.CLIPS.GAMEOVER );
                }
            }
        }
    }

    public static bool isAlive()
    {
        return GameController.lives > 0;
    }
}
