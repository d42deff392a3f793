/*
 * Drives the game scene by scene with xunit tests. Each test calls Start to seed the random
 * generator, send console output into a log and load the Main scene. It then advances time only
 * through Play, in whole frames of 1/60 s, and steers input with Input.SetKey and Input.SetMouse.
 * Assertions read HUD text, find objects by clone name, search the log for "sound ..." lines and
 * parse engine snapshots through Sprites. The tests change static state such as GameController's
 * score and lives, Ship.ammoType and Cursor, which is why the assembly attribute turns off
 * parallel test runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test loads the example's scenes through the engine stand-in, as the program does, and plays frames of 1/60 s.
public class GameTests
{
    /// <summary>
    /// Collects all console output of one test; Start makes it the console writer and Sprites puts
    /// it back after each snapshot, so assertions like "sound GAMEOVER" see every line.
    /// </summary>
    StringWriter log = new StringWriter();
    /// <summary>
    /// Time.time just after the scene loaded, so the wave test can measure seconds since load
    /// rather than absolute engine time.
    /// </summary>
    float loadTime;

    void Start( bool enemies = true )
    {
        // A fixed seed makes spawns, drops and ledge layouts repeat from run to run; it must come
        // before the load so the scene's first random draws are seeded too.
        Random.InitState( 7 );
        // Redirecting before the load means sounds played while the scene starts up are already in
        // the log.
        System.Console.SetOut( this.log );
        Program.RegisterScenes();
        SceneManager.LoadScene( "Main" );
        this.loadTime = Time.time;
        // The spawner is disabled only after these six frames, so enemies: false stops later
        // spawns but not whatever those first frames did.
        Play( 0.1f );
        GameObject.Find( "EnemySpawner" ).GetComponent<EnemySpawner>().enabled = enemies;
    }

    static void Play( float seconds )
    {
        // Rounding the frame count keeps a float product slightly above or below a whole number
        // from adding or losing a frame: Play(1/60f) runs one frame, Play(0.1f) six, Play(0.3f)
        // eighteen.
        for( int frame = 0; frame < System.Math.Round( seconds * 60 ); ++frame )
        {
            Engine.Frame( 1 / 60f );
        }
    }

    static void Press( KeyCode key )
    {
        // The key is down for exactly one frame; the release is not followed by a frame, so the
        // next Play starts with the key up.
        Input.SetKey( key, true );
        Play( 1 / 60f );
        Input.SetKey( key, false );
    }

    static string Text( string name )
    {
        return GameObject.Find( name ).GetComponent<Text>().text;
    }

    // The positions of the active sprites so named, as the engine's snapshot logs them.
    List<string> Sprites( string name )
    {
        StringWriter snapshot = new StringWriter();
        // Snapshot output goes to a separate writer so it neither lands in the test's log nor is
        // mistaken for a sound line there.
        System.Console.SetOut( snapshot );
        Engine.Snapshot();
        System.Console.SetOut( this.log );
        // Lines are split on spaces and the third field must equal the name; the printed position
        // "(x, y)" contains a space, so fields 3 and 4 are joined back into one string such as
        // "(-0.20, 0.20)".
        return snapshot.ToString().Split( '\n' ).Select( line => line.Split( ' ' ) ).Where( p => p.Length > 4 && p[2] == name ).Select( p => p[3] + " " + p[4] ).ToList();
    }

    static List<Transform> Children( string name )
    {
        // Only direct children of Tower with exactly this name, sorted by world y from bottom to
        // top, so index 0 is the lowest and Last() the highest.
        return GameObject.Find( "Tower" ).transform.Cast<Transform>().Where( t => t.name == name ).OrderBy( t => t.position.y ).ToList();
    }

    static EnemyShipLogic SpawnEnemy( Vector3 at, float delay, float sway = 0 )
    {
        // Takes the spawner's prefab directly, so an enemy appears at once wherever the test asks,
        // whatever the spawner's own timing.
        GameObject prefab = GameObject.Find( "EnemySpawner" ).GetComponent<EnemySpawner>().enemyPrefab;
        EnemyShipLogic enemy = Object.Instantiate( prefab, at, Quaternion.identity ).GetComponent<EnemyShipLogic>();
        // Only delay and sway vary; the other seed arguments stay the same for every enemy made
        // here.
        enemy.seed( 5 + delay, delay, 0, true, 0, sway, new Color( 1, 1, 1 ), 1 );
        return enemy;
    }

    static GameObject Shot( int type, Vector3 at )
    {
        // Needs the ship to exist; index 0 is the shot the ship fires by default, as the drop and
        // power-up tests use it.
        return Object.Instantiate( GameObject.Find( "Ship(Clone)" ).GetComponent<AmmoSpawner>().ammoPrefabs[type], at, Quaternion.identity );
    }

    [Fact]
    public void StartLoadsBothHalvesUnderTheHud()
    {
        Start();
        Assert.True( GameObject.Find( "Tower" ) && GameObject.Find( "Jumper(Clone)" ) && GameObject.Find( "Ship(Clone)" ) );
        Assert.Equal( new[] { "5", "0", "" }, new[] { Text( "LivesText" ), Text( "ScoreText" ), Text( "GameOverText" ) } );
        Assert.True( GameObject.Find( "GameController" ).GetComponent<AudioSource>().enabled );
    }

    [Fact]
    public void EnterAndKeypadEnterRestartTheGame()
    {
        Start();
        foreach( KeyCode key in new[] { KeyCode.Return, KeyCode.KeypadEnter } )
        {
            GameController.setScore( 7 );
            GameController.setLives( 2 );
            // The chained assignment sets all three counters to 1, so a sum of 0 after the restart
            // shows each one was reset.
            GameController.collectedLeftHeartPieces = GameController.lifeGet = HeartDrop.heartPiecesCollected = 1;
            Ship.ammoType = AmmoType.DoubleShot;
            Press( key );
            // Six more frames give the restart time to reload the scene before the HUD is read.
            Play( 0.1f );
            Assert.Equal( new[] { "5", "0" }, new[] { Text( "LivesText" ), Text( "ScoreText" ) } );
            Assert.Equal( 0, GameController.collectedLeftHeartPieces + GameController.lifeGet + HeartDrop.heartPiecesCollected );
            Assert.Equal( AmmoType.Bullet, Ship.ammoType );
        }
    }

    [Fact]
    public void NoLivesShowGameOverAndFreezeScoreAndLives()
    {
        Start();
        GameController.setScore( GameController.getScore() + 1 );
        Assert.Equal( "1", Text( "ScoreText" ) );
        GameController.setLives( 0 );
        Assert.StartsWith( "Game Over", Text( "GameOverText" ) );
        Assert.Contains( "sound GAMEOVER", this.log.ToString() );
        // Once lives reach zero, score and lives no longer change, so the HUD still shows lives
        // "0" and score "1" after these calls.
        GameController.setScore( 5 );
        GameController.setLives( 3 );
        Assert.Equal( new[] { "0", "1" }, new[] { Text( "LivesText" ), Text( "ScoreText" ) } );
    }

    [Fact]
    public void CaughtHeartHalvesFlyToTheHudAndMakeALife()
    {
        Start( enemies: false );
        // The first heart pair appears between 11.8 and 12.1 s after load, as the next test pins
        // down, so 12 s is enough to find both halves.
        Play( 12 );
        Transform left = GameObject.Find( "HeartLeft(Clone)" ).transform, right = GameObject.Find( "HeartRight(Clone)" ).transform;
        int lives = GameController.getLives();
        // The halves fall in the main camera's view; the jumper and the ship each have half of it.
        GameObject.Find( "Jumper(Clone)" ).transform.position = left.position + new Vector3( 5, 0 );
        Play( 1.2f );
        Assert.Contains( "sound HEARTPIECE", this.log.ToString() );
        Assert.True( Vector3.Distance( HeartDrop.heartLeftRestPos, left.position ) < 0.01f );
        // One caught half alone does not add a life; it only flies to its resting spot on the HUD.
        Assert.Equal( lives, GameController.getLives() );
        GameObject.Find( "Ship(Clone)" ).transform.position = right.position - new Vector3( 5, 0 );
        Play( 1.2f );
        Assert.Equal( lives + 1, GameController.getLives() );
        Assert.Contains( "sound HEART_TO_LIFE", this.log.ToString() );
        Assert.Equal( 0, GameController.lifeGet + GameController.collectedLeftHeartPieces + GameController.collectedRightHeartPieces );
        // Turning the two halves into a life destroys both heart objects, so both references test
        // false.
        Assert.False( left || right );
    }

    [Fact]
    public void HeartPairsFallEveryNineSecondsWhileLivesRemainAndUncaughtOnesGo()
    {
        Start( enemies: false );
        // With the jumper gone and the ship parked at (5, 5), no heart can be caught and each pair
        // must leave on its own.
        Object.Destroy( GameObject.Find( "Jumper(Clone)" ) );
        GameObject.Find( "Ship(Clone)" ).transform.position = new Vector3( 5, 5 );
        Play( 11.8f );
        Assert.False( GameObject.Find( "HeartLeft(Clone)" ) );
        Play( 0.3f );
        Assert.True( GameObject.Find( "HeartLeft(Clone)" ) && GameObject.Find( "HeartRight(Clone)" ) );
        Play( 4.2f );
        // About 4.2 s after appearing, an uncaught pair has left the scene.
        Assert.False( GameObject.Find( "HeartLeft(Clone)" ) || GameObject.Find( "HeartRight(Clone)" ) );
        Play( 4.8f );
        // The next pair comes by 21.1 s, about nine seconds after the first.
        Assert.True( GameObject.Find( "HeartLeft(Clone)" ) );
        GameController.setLives( 0 );
        // With no lives left, no pair appears in the following 9.5 s.
        Play( 9.5f );
        Assert.False( GameObject.Find( "HeartLeft(Clone)" ) );
    }

    [Fact]
    public void TheMouseMovesTheShipWithinTheViewAndClicksFire()
    {
        Start( enemies: false );
        Transform ship = GameObject.Find( "Ship(Clone)" ).transform;
        Input.SetMouse( 1.5f, 0.5f );
        Play( 1 / 60f );
        // Mouse (1.5, 0.5) puts the ship at (1.5, -3.5): x follows the mouse and y sits 4 lower.
        Assert.Equal( new Vector3( 1.5f, -3.5f ), ship.position );
        Input.SetMouse( 100, -100 );
        Play( 1 / 60f );
        // A mouse far outside the view stops the ship at (5, -5).
        Assert.Equal( new Vector3( 5, -5 ), ship.position );

        ship.position = Vector3.zero;
        Press( KeyCode.Mouse0 );
        // From the origin, a bullet or single shot fires as a pair at x ±0.2, 0.2 above the ship.
        Assert.Equal( new[] { "(-0.20, 0.20)", "(0.20, 0.20)" }, Sprites( "Bullet(Clone)" ) );
        Ship.ammoType = AmmoType.SingleShot;
        Press( KeyCode.Mouse0 );
        Assert.Equal( new[] { "(-0.20, 0.20)", "(0.20, 0.20)" }, Sprites( "SingleShot(Clone)" ) );
        Ship.ammoType = AmmoType.DoubleShot;
        Press( KeyCode.Mouse0 );
        // A double shot is one sprite at the ship's own position.
        Assert.Equal( new[] { "(0.00, 0.00)" }, Sprites( "DoubleShot(Clone)" ) );
        Play( 0.3f );
        // In 18 frames the double shot rises 3 units and keeps its x.
        Assert.Equal( new[] { "(0.00, 3.00)" }, Sprites( "DoubleShot(Clone)" ) );
        Play( 0.5f );
        // After 0.8 s of flight every shot kind has left the scene.
        Assert.Empty( Sprites( "Bullet(Clone)" ).Concat( Sprites( "SingleShot(Clone)" ) ).Concat( Sprites( "DoubleShot(Clone)" ) ) );
    }

    [Fact]
    public void WavesComeFasterGrowAndBringMoreGuardians()
    {
        Start();
        // Without the ship nothing fires, so no enemy is shot before it reaches the top row being
        // counted.
        Object.Destroy( GameObject.Find( "Ship(Clone)" ) );
        // A new wave's first row, and a guardian pair at (±2.8, 5.5), stand at the spawner's height only in their first frame.
        List<float> times = new List<float>();
        List<int> firstRows = new List<int>();
        int[] guardians = new int[2];
        int waiting = 0;
        while( Time.time - this.loadTime < 40 )
        {
            Play( 1 / 60f );
            // Keeps only enemy sprites whose y prints as 5.50, the spawner's height.
            List<string> top = Sprites( "EnemyShipSprite" ).Where( p => p.EndsWith( " 5.50)" ) ).ToList();
            // A rise over the previous frame's count marks a new wave arriving; a fall, as ships
            // move down, only updates waiting.
            if( top.Count > waiting )
            {
                times.Add( Time.time - this.loadTime );
                bool pair = top.Contains( "(2.80, 5.50)" ) && top.Contains( "(-2.80, 5.50)" );
                // Pairs are counted apart for waves before and after 20 s since load.
                guardians[times.Last() < 20 ? 0 : 1] += pair ? 1 : 0;
                // Ships new in this frame, minus the two guardians when a pair came with the wave.
                firstRows.Add( top.Count - waiting - ( pair ? 2 : 0 ) );
            }
            waiting = top.Count;
        }
        // The first wave comes between 1.8 and 1.9 s after load.
        Assert.InRange( times[0], 1.8f, 1.9f );
        for( int i = 2; i < times.Count; ++i )
        {
            // Each gap is at most the one before plus 0.02 s, just over one frame of slack for
            // timing that rounds to frames.
            Assert.True( times[i] - times[i - 1] <= times[i - 1] - times[i - 2] + 0.02f );
        }
        Assert.True( times.Last() - times[times.Count - 2] < 1.5f );
        Assert.Equal( 1, firstRows[0] );
        Assert.True( firstRows.Max() >= 5 );
        // The second 20 s bring at least five more guardian pairs than the first.
        Assert.True( guardians[1] > guardians[0] + 4 );
    }

    [Fact]
    public void ASeededShipWaitsEasesInRestsSwayingThenEscapes()
    {
        Start( enemies: false );
        EnemyShipLogic enemy = SpawnEnemy( new Vector3( 0, 5.5f ), 0.5f, 2 );
        Play( 0.4f );
        // Within its 0.5 s delay the ship keeps its spawn height while its x already moves by
        // 0.59.
        Assert.Equal( "(0.59, 5.50)", enemy.transform.position.ToString() );
        Play( 0.6f );
        Assert.InRange( enemy.transform.position.y, 2.3f, 2.6f );
        Play( 1.5f );
        Vector3 rest = enemy.transform.position;
        Play( 0.5f );
        // Half a second apart the ship holds y = 2 to three places while its x changes, so it
        // sways in place.
        Assert.Equal( 2, rest.y, 3 );
        Assert.Equal( 2, enemy.transform.position.y, 3 );
        Assert.NotEqual( rest.x, enemy.transform.position.x );
        Play( 2 );
        // It then sinks below y 1 and is destroyed within a further 1.1 s.
        Assert.InRange( enemy.transform.position.y, 0.7f, 0.95f );
        Play( 1.1f );
        Assert.False( enemy );
    }

    [Fact]
    public void AShotBreaksOnAnEnemyThatExplodesForAPoint()
    {
        Start( enemies: false );
        // With delay 0 and no sway, the enemy keeps x 0.7.
        EnemyShipLogic enemy = SpawnEnemy( new Vector3( 0.7f, 3.5f ), 0 );
        GameObject.Find( "Ship(Clone)" ).transform.position = new Vector3( 0.3f, -4 );
        Play( 1.1f );
        // The ship at x 0.3 fires its pair at x 0.1 and 0.5, so only the right shot meets the
        // enemy.
        Press( KeyCode.Mouse0 );
        Play( 0.5f );
        Assert.False( enemy );
        Assert.Equal( "1", Text( "ScoreText" ) );
        Assert.Contains( "sound DIE_ENEMYSHIP", this.log.ToString() );
        // The shot that hit broke on the enemy, leaving only the shot that missed.
        Assert.Single( Sprites( "Bullet(Clone)" ) );

        SpriteRenderer boom = GameObject.Find( "Boom1(Clone)" ).GetComponentInChildren<SpriteRenderer>();
        Play( 0.35f );
        // 0.35 s into the explosion, its alpha and scale are both about half, and it has turned
        // between 126 and 234 degrees.
        Assert.InRange( boom.color.a, 0.35f, 0.65f );
        Assert.InRange( boom.transform.localScale.x, 0.35f, 0.65f );
        Assert.InRange( boom.transform.localEulerAngles.z, 126, 234 );
        Play( 0.6f );
        Assert.False( boom );
    }

    [Fact]
    public void DropsComeInTurnButNeverFromARammedEnemy()
    {
        Start( enemies: false );
        List<string> drops = new List<string>();
        // Each pass spawns an enemy with a basic shot on top of it; any drop it leaves is recorded
        // and destroyed, so the next Find sees only new drops.
        for( int i = 0; i < 1600 && drops.Count < 16; ++i )
        {
            Shot( 0, SpawnEnemy( new Vector3( -3, 0 ), 10 ).transform.position );
            Play( 1 / 60f );
            foreach( string kind in new[] { "SingleShotDrop(Clone)", "DoubleShotDrop(Clone)" } )
            {
                if( GameObject.Find( kind ) )
                {
                    drops.Add( kind );
                    Object.Destroy( GameObject.Find( kind ) );
                }
            }
        }
        Assert.Equal( 16, drops.Count );
        for( int i = 0; i < 16; i += 2 )
        {
            // Drops (0, 1), (2, 3) and so on differ, so the two kinds come in turn.
            Assert.NotEqual( drops[i], drops[i + 1] );
        }

        Transform ship = GameObject.Find( "Ship(Clone)" ).transform;
        int lives = GameController.getLives();
        for( int i = 0; i < 60; ++i )
        {
            SpawnEnemy( ship.position, 10 );
            Play( 1 / 60f );
            // Each rammed enemy costs one life until lives reach zero: from 5, the fifth frame
            // leaves 0 and later frames keep it there.
            Assert.Equal( System.Math.Max( 0, lives - i - 1 ), GameController.getLives() );
        }
        // Ammo stays the basic bullet, so no rammed enemy left a drop the ship picked up.
        Assert.Equal( AmmoType.Bullet, Ship.ammoType );
    }

    [Fact]
    public void PowerUpsArmTheShipAndShotsAndEnemiesPassThem()
    {
        Start( enemies: false );
        GameObject[] drops = SpaceGameManager.instance.powerupPrefabs;
        GameObject passedByEnemy = Object.Instantiate( drops[0], new Vector3( -3, 0 ), Quaternion.identity );
        EnemyShipLogic enemy = SpawnEnemy( new Vector3( -3, 0 ), 10 );
        GameObject passedByShot = Object.Instantiate( drops[1], new Vector3( 3, 0 ), Quaternion.identity );
        GameObject shot = Shot( 0, new Vector3( 3, 0 ) );
        Play( 1 / 60f );
        // After a frame, the enemy on one drop and the shot on another have left both in place,
        // and both themselves still exist.
        Assert.True( passedByEnemy && enemy && passedByShot && shot );

        Transform jumper = GameObject.Find( "Jumper(Clone)" ).transform;
        // A ledge power-up placed on the jumper is picked up in the next frame.
        GameObject onLedge = Object.Instantiate( GameObject.Find( "Tower" ).GetComponent<WallSpawner>().powerUps[0], jumper.position, Quaternion.identity ).gameObject;
        Play( 1 / 60f );
        Assert.Equal( AmmoType.SingleShot, Ship.ammoType );
        Assert.False( onLedge );
        GameObject.Find( "Ship(Clone)" ).transform.position = passedByShot.transform.position;
        Play( 1 / 60f );
        Assert.Equal( AmmoType.DoubleShot, Ship.ammoType );
        Assert.False( passedByShot );
    }

    [Fact]
    public void TheTowerLaysLedgesWithinLimitsAndScrollsThemAway()
    {
        Start();
        // The start shows seven floor pieces, which scroll away within 6 s.
        Assert.Equal( 7, Children( "Floor(Clone)" ).Count );
        AssertLedgesFillTheView();
        Play( 6 );
        Assert.Empty( Children( "Floor(Clone)" ) );
        Play( 10 );
        AssertLedgesFillTheView();
        // No tower child reaches lower than -8.1, so pieces scrolled that far are removed.
        Assert.All( GameObject.Find( "Tower" ).transform.Cast<Transform>(), t => Assert.True( t.GetComponent<Renderer>().bounds.max.y > -8.1f ) );
    }

    static void AssertLedgesFillTheView()
    {
        List<Transform> ledges = Children( "Platform(Clone)" );
        // The highest ledge reaches above y 5, so the view has ledges up to its top.
        Assert.True( ledges.Last().GetComponent<Renderer>().bounds.max.y > 5 );
        for( int i = 1; i < ledges.Count; ++i )
        {
            // 2-wide ledges: a spread of at most 3 and an overlap of at most half a ledge.
            Assert.InRange( ledges[i].position.y - ledges[i - 1].position.y, 1.5f, 2.5f );
            Assert.InRange( Mathf.Abs( ledges[i].position.x - ledges[i - 1].position.x ), 1, 5 );
        }
    }

    [Fact]
    public void PowerUpsSitOnOrUnderLedgesOnlyAfterTheFirstSecond()
    {
        Start();
        WallSpawner walls = GameObject.Find( "Tower" ).GetComponent<WallSpawner>();
        // A chance of 1 puts a power-up with every ledge once power-ups are allowed.
        walls.powerUpSpawnChance = 1;
        // Restarts the one-second window from now, so the first batch of ledges falls inside it.
        GameController.gameStartTimeStamp = Time.time;
        int ledges = Children( "Platform(Clone)" ).Count;
        // Scrolling the top ledge into view brings new ledges at once.
        walls.transform.Translate( 0, -4, 0 );
        Play( 0.1f );
        Assert.True( Children( "Platform(Clone)" ).Count > ledges );
        Assert.Empty( PowerUps() );
        Play( 1 );
        walls.transform.Translate( 0, -4, 0 );
        Play( 0.1f );
        Assert.NotEmpty( PowerUps() );
        // Each power-up shares x with a ledge and sits 0.35 above or below it.
        Assert.All( PowerUps(), p => Assert.Contains( Children( "Platform(Clone)" ), l => Mathf.Abs( l.position.x - p.position.x ) < 0.001f && Mathf.Abs( Mathf.Abs( l.position.y - p.position.y ) - 0.35f ) < 0.001f ) );
    }

    static List<Transform> PowerUps()
    {
        return Children( "SingleShotPowerUp(Clone)" ).Concat( Children( "DoubleShotPowerUp(Clone)" ) ).ToList();
    }

    [Fact]
    public void TheJumperRunsFacingItsWayAndJumpsOntoALedge()
    {
        Start();
        Transform jumper = GameObject.Find( "Jumper(Clone)" ).transform;
        foreach( KeyCode way in new[] { KeyCode.RightArrow, KeyCode.LeftArrow } )
        {
            float x = jumper.position.x;
            Input.SetKey( way, true );
            Play( 0.2f );
            Input.SetKey( way, false );
            // Holding right for 0.2 s moves the jumper more than 0.5 right and flips its sprite;
            // for left, it must not move that far right and must not be flipped.
            Assert.Equal( way == KeyCode.RightArrow, jumper.position.x > x + 0.5f );
            Assert.Equal( way == KeyCode.RightArrow, jumper.GetComponent<SpriteRenderer>().flipX );
        }

        Transform ledge = Children( "Platform(Clone)" )[0];
        KeyCode toLedge = ledge.position.x > jumper.position.x ? KeyCode.RightArrow : KeyCode.LeftArrow;
        Input.SetKey( toLedge, true );
        // Walks toward the lowest ledge until the jumper is within 0.1 of its x.
        while( Mathf.Abs( ledge.position.x - jumper.position.x ) > 0.1f )
        {
            Play( 1 / 60f );
        }
        Input.SetKey( toLedge, false );
        Press( KeyCode.UpArrow );
        Play( 1.6f );
        // After 1.6 s it has landed: no vertical speed, and its collider's bottom is at the ledge
        // top or above it, to within 0.01.
        Assert.Equal( 0, jumper.GetComponent<Rigidbody2D>().velocity.y );
        Assert.True( jumper.GetComponent<Collider2D>().bounds.min.y > ledge.GetComponent<Renderer>().bounds.max.y - 0.01f );
    }

    [Fact]
    public void FallingOutOfViewCostsALifeAndBringsANewJumperWhileLivesRemain()
    {
        Start();
        // Dropping the jumper far below the view costs one life, 5 to 4, and puts a new jumper
        // between y -2 and 2.
        GameObject.Find( "Jumper(Clone)" ).transform.position = new Vector3( 0, -20 );
        Play( 1 / 60f );
        Assert.Equal( "4", Text( "LivesText" ) );
        Transform jumper = GameObject.Find( "Jumper(Clone)" ).transform;
        Assert.InRange( jumper.position.y, -2, 2 );
        // With one life left, the same fall ends the game and brings no new jumper.
        GameController.setLives( 1 );
        jumper.position = new Vector3( 0, -20 );
        Play( 1 / 60f );
        Assert.Equal( "0", Text( "LivesText" ) );
        Assert.False( GameObject.Find( "Jumper(Clone)" ) );
    }

    [Fact]
    public void APressOnTheCoveringButtonLocksAndHidesTheCursor()
    {
        Start();
        // Unlocking and showing the cursor first means the lock seen afterwards can only come from
        // the press.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Press( KeyCode.Mouse0 );
        Assert.Equal( CursorLockMode.Locked, Cursor.lockState );
        Assert.False( Cursor.visible );
    }
}
