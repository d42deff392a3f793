/*
 * Flies a shot upward at Speed units per second, removes it once it passes the top of the play
 * area, and explodes it through its required Boomable when it touches an enemy ship in the
 * SpaceShooter layer.
 */
using UnityEngine;

[RequireComponent( typeof( Boomable ) )]
public class Ammo: MonoBehaviour
{
	public float Speed;
	SpaceGameManager gameManager;

	public bool Armed = true;
	public bool Breakable = true;

	// Use this for initialization
	void Start()
	{
		this.gameManager = GameObject.Find( "SpaceGameManager" ).GetComponent<SpaceGameManager>();
	}
	
	// Update is called once per frame
	void Update()
	{
		this.transform.Translate( 0, this.Speed * Time.deltaTime, 0 );

		if( this.Armed )
		{
			// Destroy self
			if( this.transform.position.y > this.gameManager.ScreenPosMax.y )
			{
				// Disarming stops later frames from calling Destroy again, and it keeps a hit
				// during the 0.1 s delay from exploding the shot.
				this.Armed = false;
				Destroy( this.gameObject, 0.1f );
			}
		}
	}

	void OnTriggerEnter2D( Collider2D collision )
	{
	    TowerPowerUp powerup = collision.GetComponent<TowerPowerUp>();
        if (collision.gameObject.layer != LayerMask.NameToLayer( "SpaceShooter" ) || powerup) // Layer event mask
		{
			return;
		}
	
		if( this.Armed && this.Breakable && collision.tag != "Player" && collision.gameObject.name.ToUpperInvariant().Contains( "ENEMYSHIP" ) )
		{
			Boomable boomable = this.GetComponent<Boomable>();
			if( boomable )
			{
				boomable.Boom();
			} 
		}
	}
}
