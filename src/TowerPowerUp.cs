using UnityEngine;

public class TowerPowerUp: MonoBehaviour
{
	public AmmoType ammoType;

	void OnTriggerEnter2D( Collider2D collision )
	{
		// The ship or the jumper takes it, and the ship fires its kind from then on.
		if( collision.CompareTag( "Player" ) )
		{
			Ship.ammoType = this.ammoType;
			Destroy( this.gameObject );
		}
	}
}
