/*
 * Moves one enemy ship along a timed path that seed sets up, so seed must run before Update. The
 * ship waits out its spawn delay, eases down to a rest point and holds there. It then speeds away
 * downward and destroys itself at lifeTimeSec, swaying sideways on a sine wave the whole time. A
 * hit from the SpaceShooter layer explodes it, adds a point, and may drop a power-up, using shared
 * flags so each kind drops once before any repeats.
 */
using UnityEngine;

public class EnemyShipLogic: MonoBehaviour
{
	float timeLived;
	float leftRightCycleTime;
	Vector3 spawnPos;
	Vector3 desiredPos;
	Vector3 escapePos;
	float originX;
	int direction;
	float leftRightCycleSize;
	float lifeTimeSec = -99;


	public void seed( float lifeTimeSec, float spawnDelaySec, float yRestVariance, bool rightDir, float leftRightCycleOffset, float leftRightCycleSize, Color shipColour, int orderInLayer )
	{
		this.lifeTimeSec = lifeTimeSec;
		this.timeLived = -spawnDelaySec;
		this.leftRightCycleTime = leftRightCycleOffset;
		this.spawnPos = this.transform.position;
		this.desiredPos = this.transform.position;
		this.desiredPos.y -= (3.5f + yRestVariance);
		this.escapePos = this.transform.position;
		this.escapePos.y -= 13;
		this.originX = this.spawnPos.x;
		this.direction = rightDir ? 1 : -1;
		this.leftRightCycleSize = leftRightCycleSize;
		this.GetComponentInChildren<SpriteRenderer>().color = shipColour;
		this.GetComponentInChildren<SpriteRenderer>().sortingOrder = orderInLayer;
	}

	// Update is called once per frame
	void Update()
	{
		if( this.lifeTimeSec < 3)
		{
			print( "Warning: seed() not called on EnemyShip with at least 3 sec lifeTimeSec." );
		}

		// x is rebuilt from originX each frame and copied into all three anchors, so the sway runs
		// in every phase. A sine of pi*t/4 repeats every 8 seconds, and direction -1 mirrors it.
		this.spawnPos.x = this.originX + Mathf.Sin( 3.14159f * this.leftRightCycleTime / 4 ) * this.leftRightCycleSize * this.direction;
		this.desiredPos.x = this.spawnPos.x;
		this.escapePos.x = this.desiredPos.x;
		this.timeLived += Time.deltaTime;
		this.leftRightCycleTime += Time.deltaTime;
		if( this.timeLived < 0 )
		{
			this.transform.position = this.spawnPos;
		}
		else if( this.timeLived < 1 )
		{
			// Cubic ease-out: at timeLived 0, t is -1 and the blend is 0; at 0.5 the blend is
			// 0.875; at 1 the ship reaches the rest point.
			float t = ( this.timeLived - 1 );
			this.transform.position = Vector3.Lerp( this.spawnPos, this.desiredPos, t * t * t + 1 );
		}
		else if( this.timeLived < ( this.lifeTimeSec - 2 ) )
		{
			this.transform.position = this.desiredPos;
		}
		else if( this.timeLived >= this.lifeTimeSec )
		{
			Destroy( this.gameObject );
		}
		else
		{
			// Cubic ease-in over the last 2 seconds: with lifeTimeSec 5 and timeLived 4, t is 0.5
			// and the ship is 0.125 of the way to escapePos.
			float t = ( ( this.timeLived - ( this.lifeTimeSec - 2 ) ) / 2 );
			this.transform.position = Vector3.Lerp( this.desiredPos, this.escapePos, t *t *t );
		}
	}

	void OnTriggerEnter2D( Collider2D collision )
	{
	    TowerPowerUp powerup = collision.GetComponent<TowerPowerUp>();
        if (collision.gameObject.layer != LayerMask.NameToLayer( "SpaceShooter" ) || collision.tag == "Enemy" || powerup) // Layer event mask
		{
			return;
		}

		{
			Boomable boomable = this.GetComponent<Boomable>();
			if( boomable )
			{
                boomable.Boom();

                SfxMaster.playAudio(SfxMaster.CLIPS.DIE_ENEMYSHIP);
                GameController.setScore(GameController.getScore() + 1);

				// An 8% chance, skipped when the other collider's name contains SHIP in any case.
				if (Random.value < 0.08 && !collision.gameObject.name.ToUpperInvariant().Contains("SHIP"))
				{
					while (true)
					{
					    // Retries random indices until it finds a kind whose flag is false. This
					    // needs at least one false flag, which the reset below restores whenever a
					    // drop uses up the last one.
					    int pupKind = (int)(SpaceGameManager.instance.spawnedPowerupPrefabs.Length * Random.value); // Select random power up to spawn
					    if (! SpaceGameManager.instance.spawnedPowerupPrefabs[pupKind])
					    {
					        // Spawn power up
					        SpaceGameManager.instance.spawnedPowerupPrefabs[pupKind] = true;
					        GameObject droppedPowerup = Instantiate(SpaceGameManager.instance.powerupPrefabs[pupKind]);
					        droppedPowerup.transform.position = transform.position;
					        break;
					    }
					}

				    bool thereIsMoreToSpawn = false; // If all power ups have been spawned, reset flags
					for (int i = 0; i < SpaceGameManager.instance.spawnedPowerupPrefabs.Length; i++)
					{
					    if (!SpaceGameManager.instance.spawnedPowerupPrefabs[i])
					    {
                            thereIsMoreToSpawn = true;
					        break;
					    }
					}
				    if (!thereIsMoreToSpawn)
					{
					    for (int i = 0; i < SpaceGameManager.instance.spawnedPowerupPrefabs.Length; i++)
					    {
					        SpaceGameManager.instance.spawnedPowerupPrefabs[i] = false;
					    }

					}
				}
				
			} 
			else
			{
				print( "No boomable?!?!" );
			}
		}
	}
}
