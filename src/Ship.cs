using UnityEngine;

public class Ship: MonoBehaviour
{
	/// <summary>
	/// The kind of shot fired; power-ups change it, and a new game sets it back to Bullet.
	/// </summary>
	public static AmmoType ammoType = AmmoType.Bullet;

	public static void resetStatics()
	{
		Ship.ammoType = AmmoType.Bullet;
	}

	// Update is called once per frame
	void Update()
	{
		// The mouse moves the ship, kept inside the space view.
		Vector3 max = SpaceGameManager.instance.ScreenPosMax;
		Vector3 pos = this.transform.position + new Vector3( Input.GetAxis( "Mouse X" ), Input.GetAxis( "Mouse Y" ) );
		this.transform.position = new Vector3( Mathf.Clamp( pos.x, -max.x, max.x ), Mathf.Clamp( pos.y, -max.y, max.y ), pos.z );

		if( Input.GetMouseButtonDown( 0 ) )
		{
			this.GetComponent<AmmoSpawner>().Spawn( Ship.ammoType );
		}
	}

	void OnTriggerEnter2D( Collider2D collision )
	{
		if( collision.CompareTag( "Enemy" ) )
		{
			GameController.setLives( GameController.getLives() - 1 );
		}
	}
}
