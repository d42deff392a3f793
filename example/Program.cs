// The host's part of Unity: builds the objects of the three scenes in code, with blank placeholder
// sprites and sound clips that are only names, loads Main, then plays frames of 1/60 s for the
// number of game seconds given, feeding the input script read from stdin when game time reaches it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The layer that Make gives every new object. Each scene builder sets it first, so Main uses
    /// layer 0, TowerJumper 8 and SpaceShooter 9. Clones keep their source's layer, and the engine
    /// only lets objects on the same layer trigger or stand on each other, so the two games never
    /// meet.
    /// </summary>
    static int layer;

    public static void Main( string[] args )
    {
        // All of stdin is read before the first frame. Blank lines are dropped, and any other line
        // is split on runs of spaces, so "1.5 down UpArrow" becomes three words.
        List<string[]> events = new List<string[]>();
        for( string line = Console.ReadLine(); line != null; line = Console.ReadLine() )
        {
            if( line.Trim().Length > 0 )
            {
                events.Add( line.Split( ' ', StringSplitOptions.RemoveEmptyEntries ) );
            }
        }

        RegisterScenes();
        // This only queues the load. Main is built at the start of the first Engine.Frame, after
        // any events at time 0 have already been played.
        SceneManager.LoadScene( "Main" );
        int next = 0;
        // args[0] is the length of the run in game seconds, at 60 frames each, so "2" runs 120
        // frames. With no argument the run throws before the first frame.
        for( int frame = 0; frame < Number( args[0] ) * 60; ++frame )
        {
            // Time.time holds the end of the last frame, so an event is played just before the
            // first frame that begins at or after its time. Events must come in time order,
            // because one that is still ahead holds back every line after it.
            for( ; next < events.Count && Number( events[next][0] ) <= Time.time; ++next )
            {
                Play( events[next] );
            }
            // The frame ends by clearing presses and mouse movement. A "down" therefore shows in
            // GetKeyDown for exactly one frame, and a "mouse" delta moves things for one frame
            // only, while a held key stays held until its "up".
            Engine.Frame( 1 / 60f );
        }
    }

    // One input event: SECONDS down|up KEY, SECONDS mouse DX DY, SECONDS snapshot.
    static void Play( string[] e )
    {
        if( e[1] == "down" || e[1] == "up" )
        {
            // Key names must match KeyCode exactly, or Enum.Parse throws. A "down" for a key that
            // is already held gives no second GetKeyDown.
            Input.SetKey( Enum.Parse<KeyCode>( e[2] ), e[1] == "down" );
        }
        else if( e[1] == "mouse" )
        {
            Input.SetMouse( Number( e[2] ), Number( e[3] ) );
        }
        else if( e[1] == "snapshot" )
        {
            // The snapshot is logged at once, stamped with the end time of the last frame.
            Engine.Snapshot();
        }
    }

    static float Number( string text )
    {
        return float.Parse( text, CultureInfo.InvariantCulture );
    }

    public static void RegisterScenes()
    {
        // An unregistered name passed to LoadScene throws when that load comes due.
        SceneManager.Register( "Main", BuildMain );
        SceneManager.Register( "TowerJumper", BuildTowerJumper );
        SceneManager.Register( "SpaceShooter", BuildSpaceShooter );
    }

    static void BuildMain()
    {
        layer = LayerMask.NameToLayer( "Default" );
        // The main camera covers the whole 1100 by 550 screen, TowerJumper's camera the left half
        // and SpaceShooter's the right, so each half is 550 pixels square.
        MakeCamera( "Main Camera", 0, 1 );
        MakeCamera( "TowerJumper Camera", 0, 0.5f );
        MakeCamera( "SpaceShooter Camera", 0.5f, 0.5f );
        GameController controller = Make( "GameController" ).AddComponent<GameController>();
        // This source is disabled, so PlayOneShot on it logs nothing; only SfxMaster's source logs
        // sounds.
        controller.gameObject.AddComponent<AudioSource>().enabled = false;
        controller.leftHeartPrefab = MakeHeart( "HeartLeft", true );
        controller.rightHeartPrefab = MakeHeart( "HeartRight", false );
        GameObject sfx = Make( "SfxMaster" );
        sfx.AddComponent<AudioSource>();
        // One blank clip is made per CLIPS name in value order, so clips[(int) clip] finds the
        // clip of that name; for example GAMEOVER is index 1 and gives the clip "GAMEOVER".
        sfx.AddComponent<SfxMaster>().clips = Array.ConvertAll( Enum.GetNames<SfxMaster.CLIPS>(), clip => new AudioClip { name = clip } );
        Make( "LivesText" ).AddComponent<Text>();
        Make( "ScoreText" ).AddComponent<Text>();
        Make( "GameOverText" ).AddComponent<Text>();
        Make( "heart_left_measure", -1.5f, 4.2f );
        Make( "heart_right_measure", 1.5f, 4.2f );
        Make( "CoveringButton" ).AddComponent<CoveringButtonMouseLocker>();
    }

    static void BuildTowerJumper()
    {
        layer = LayerMask.NameToLayer( "TowerJumper" );
        // A prefab, tagged Player, with a solid 0.5 by 0.8 box. The Rigidbody2D makes the engine
        // apply gravity to it and land it on solid colliders of its layer while it is active.
        GameObject jumper = MakeSolid( "Jumper", 0.5f, 0.8f, false, "Player" );
        jumper.AddComponent<Rigidbody2D>();
        jumper.AddComponent<GubbeGfxFlipper>();
        jumper.AddComponent<Jumper>();

        GameObject tower = Make( "Tower" );
        WallSpawner walls = tower.AddComponent<WallSpawner>();
        // Floor and platform are solid rather than triggers, so a falling jumper on the same layer
        // can stand on them.
        walls.floor = MakeSolid( "Floor", 1.5f, 0.5f, false, "towerplatform" ).transform;
        walls.platform = MakeSolid( "Platform", 2, 0.3f, false, "towerplatform" ).transform;
        walls.powerUps = Array.ConvertAll( MakePowerUps( "PowerUp" ), powerUp => powerUp.transform );
        tower.AddComponent<TowerGameController>().jumper = jumper.transform;
    }

    static void BuildSpaceShooter()
    {
        layer = LayerMask.NameToLayer( "SpaceShooter" );
        GameObject spark = MakePrefab( "Spark" );
        MakeSprite( spark, 0.3f, 0.3f );
        // The three shots differ in width only (0.1, 0.15 and 0.5, each 0.3 high). Bullet and
        // DoubleShot are breakable; SingleShot is not.
        GameObject[] ammo = { MakeAmmo( "Bullet", 0.1f, true, spark ), MakeAmmo( "SingleShot", 0.15f, false, spark ), MakeAmmo( "DoubleShot", 0.5f, true, spark ) };

        // As a trigger, the ship meets enemies without a body of its own. SpaceGameManager.Start
        // clones it, and a clone made without a position keeps this (0, -4).
        GameObject ship = MakeSolid( "Ship", 0.6f, 0.6f, true, "Player" );
        ship.transform.localPosition = new Vector3( 0, -4 );
        ship.AddComponent<Ship>();
        ship.AddComponent<AmmoSpawner>().ammoPrefabs = ammo;
        // As children of the ship, the cannon points are carried by every clone, 0.2 to each side
        // of its centre and 0.2 above it.
        Make( "LeftCannonSpawn", -0.2f, 0.2f, ship.transform );
        Make( "RightCannonSpawn", 0.2f, 0.2f, ship.transform );

        GameObject boom = MakePrefab( "Boom1" );
        boom.AddComponent<Boom1Effect>();
        MakeSprite( Make( "Boom1Sprite", 0, 0, boom.transform ), 0.6f, 0.6f );

        GameObject enemy = MakePrefab( "EnemyShip" );
        enemy.tag = "Enemy";
        // Bounds use the world scale, so the 2 by 2 collider and the child sprite each measure 0.6
        // by 0.6 in the world.
        enemy.transform.localScale = new Vector3( 0.3f, 0.3f, 0.3f );
        MakeCollider( enemy, 2, 2, true );
        MakeSprite( Make( "EnemyShipSprite", 0, 0, enemy.transform ), 2, 2 );
        enemy.AddComponent<EnemyShipLogic>();
        enemy.AddComponent<Boomable>().BoomPrefab = boom;

        SpaceGameManager manager = Make( "SpaceGameManager" ).AddComponent<SpaceGameManager>();
        manager.ScreenPosMax = new Vector3( 5, 5, 0 );
        manager.powerupPrefabs = MakePowerUps( "Drop" );
        manager.shipPrefab = ship;
        // With ScreenPosMax at (5, 5), the spawner sits half a unit above the top of the range the
        // ship is clamped to.
        Make( "EnemySpawner", 0, 5.5f ).AddComponent<EnemySpawner>().enemyPrefab = enemy;
    }

    static GameObject Make( string name, float x = 0, float y = 0, Transform parent = null )
    {
        // The constructor registers the object with the engine, so it exists at once, ahead of the
        // scene's Awake pass.
        GameObject g = new GameObject( name ) { layer = layer };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3( x, y );
        return g;
    }

    // A prefab is kept inactive: it is never updated or found, only copied.
    static GameObject MakePrefab( string name )
    {
        GameObject g = Make( name );
        g.SetActive( false );
        return g;
    }

    static void MakeCamera( string name, float x, float width )
    {
        Make( name ).AddComponent<Camera>().rect = new Rect( x, 0, width, 1 );
    }

    static void MakeSprite( GameObject g, float width, float height )
    {
        g.AddComponent<SpriteRenderer>().size = new Vector2( width, height );
    }

    static void MakeCollider( GameObject g, float width, float height, bool trigger )
    {
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2( width, height );
        box.isTrigger = trigger;
    }

    // A prefab with a sprite and a collider of the same size.
    static GameObject MakeSolid( string name, float width, float height, bool trigger, string tag = "Untagged" )
    {
        GameObject g = MakePrefab( name );
        g.tag = tag;
        MakeSprite( g, width, height );
        MakeCollider( g, width, height, trigger );
        return g;
    }

    static GameObject MakeHeart( string name, bool isLeftPiece )
    {
        GameObject heart = MakePrefab( name );
        MakeSprite( heart, 0.5f, 0.5f );
        heart.AddComponent<HeartDrop>().isLeftPiece = isLeftPiece;
        return heart;
    }

    static GameObject[] MakePowerUps( string kind )
    {
        // Both games build the same pair under different names, for example "SingleShotPowerUp" in
        // TowerJumper and "SingleShotDrop" in SpaceShooter. Each is an untagged 0.4 trigger whose
        // TowerPowerUp sets the ship's ammo type.
        GameObject[] powerUps = { MakeSolid( "SingleShot" + kind, 0.4f, 0.4f, true ), MakeSolid( "DoubleShot" + kind, 0.4f, 0.4f, true ) };
        powerUps[0].AddComponent<TowerPowerUp>().ammoType = AmmoType.SingleShot;
        powerUps[1].AddComponent<TowerPowerUp>().ammoType = AmmoType.DoubleShot;
        return powerUps;
    }

    static GameObject MakeAmmo( string name, float width, bool breakable, GameObject spark )
    {
        GameObject g = MakeSolid( name, width, 0.3f, true );
        Ammo shot = g.AddComponent<Ammo>();
        shot.Speed = 10;
        shot.Breakable = breakable;
        Boomable boomable = g.AddComponent<Boomable>();
        boomable.BoomPrefab = spark;
        boomable.BoomDuration = 0.2f;
        return g;
    }
}
