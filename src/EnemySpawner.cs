/*
 * Spawns enemy waves from text formations, where each v is a ship, a comma starts the next row
 * lower down and any other character leaves a gap. Each interval it spawns a random formation from
 * the first formationsLen entries and may add a pair of guardians. Ships in one group share
 * lifetime, colour, sway and direction. Every 2 seconds the difficulty rises: the interval
 * shrinks, more formations unlock and guardians become likelier.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner: MonoBehaviour
{
	public GameObject enemyPrefab;

	float secondsToEnemy; 
	int orderInLayer;

	List<string> formations = new List<string>();
	/// <summary>
	/// Only indices below formationsLen can be picked; one more unlocks every 2 seconds until all
	/// 28 formations are in play.
	/// </summary>
	int formationsLen = 1;
	

	float secondsToDifficultyIncrease = 2;
	/// <summary>
	/// Falls by 0.02 per step while above 1, so the gap between waves drops from 1.8 s to about 1 s
	/// after some 40 steps, about 80 seconds.
	/// </summary>
	float secondsToEnemyResetValue = 1.8f;
	/// <summary>
	/// Rises by 0.05 every 2 seconds while below 0.9, reaching about 0.9 after some 34 seconds.
	/// </summary>
	float guardianChance = 0.05f;

	// Use this for initialization
	void Start()
	{
		this.formations.Add( "v," ); 
		this.formations.Add( "vv," ); 
		this.formations.Add( "vvv," ); 
		this.formations.Add( "v v, v ," );
		this.formations.Add( "vvvv," ); 
		this.formations.Add( "vvvvv," ); 
		this.formations.Add( "v   v, v v ,  v  ," );
		this.formations.Add( "vvvvvv," ); 
		this.formations.Add( "vvvvvvv," ); 
		this.formations.Add( "vv,vv," );
		this.formations.Add( "vvv,vvv," ); 
		this.formations.Add( "vvvvvvvv," );
		this.formations.Add( " v v v ,v v v v," ); 
		this.formations.Add( "vvvvvv,vvvvvv," ); 
		this.formations.Add( "v   v,v   v,v   v,v   v,");
		this.formations.Add( "v     v, v   v ,  v v  ,   v   ," );
		this.formations.Add( "vvvvvvvvvv," );
		this.formations.Add( "v v v,v v v,v v v,v v v," );
		this.formations.Add( "vvvvvvvvvvvv," ); 
		this.formations.Add( " vvv , vvv ,vvvvv,vvvvv," );
		this.formations.Add( "vvvvvvv,vvvvvvv,vvvvvvv,");
		this.formations.Add( "vvvvvvvvvvvvvvv," );
		this.formations.Add( "v v v v v v v v, v v v v v v v ," );
		this.formations.Add( "v  v  v,v  v  v, v   v  ,  vvv  ," );
		this.formations.Add( "vvvvvvvvvvvvvvv,vvvvvvvvvvvvvvv," ); 
		this.formations.Add( "vvvvvvvvvvvvvvv,               ,v v v v v v v v," ); 
		this.formations.Add( "vvvvvvvvvvvvvvv,               ,vvvvvvvvvvvvvvv," ); 
		this.formations.Add( "v v v v v v v v v, v v v v v v v v ,  v v v v v v v  ,   v v v v v v   ," );

		this.secondsToEnemy = this.secondsToEnemyResetValue;
	}

	// Update is called once per frame
	void Update()
	{
		this.secondsToEnemy -= Time.deltaTime;
		if( this.secondsToEnemy <= 0 )
		{
			// Adding the reset value instead of assigning it carries over any overshoot from a
			// long frame.
			this.secondsToEnemy += this.secondsToEnemyResetValue;
			this.doSpawnEnemyGroup( this.formations[(int)( this.formationsLen * Random.value )] );

			if( Random.value < this.guardianChance )
			{
				Vector3 posGuardian = this.transform.position;
				
				posGuardian.x += 2.8f;
				// Guardians spawn 2.8 units either side of the spawner with no delay, a 3 second
				// life and a 1.5 unit sway. Opposite directions make them mirror each other, and
				// both share one new sorting order.
				this.doSpawnEnemy( posGuardian, 0, 0, false, 4, 3, 1.5f, new Color( 0.3f, 0.2f, 0.1f ), this.orderInLayer += 1 );
				
				posGuardian.x -= 5.6f;
				this.doSpawnEnemy( posGuardian, 0, 0, true, 4, 3, 1.5f, new Color( 0.3f, 0.2f, 0.1f ), this.orderInLayer );
			}
		}

		this.secondsToDifficultyIncrease -= Time.deltaTime;
		if( this.secondsToDifficultyIncrease <= 0 )
		{
			this.secondsToDifficultyIncrease += 2;

			if( this.secondsToEnemyResetValue > 1 )
			{
				this.secondsToEnemyResetValue -= 0.02f;
			}
			
			if( this.formationsLen < this.formations.Count )
			{
				this.formationsLen++;
			}

			if( this.guardianChance < 0.9f )
			{
				this.guardianChance += 0.05f;
			}
		}
	}

	void doSpawnEnemyGroup( string formation )
	{
		// Fast way to find out how many enemies that will trigger, not one-to-one
		float count = formation.Split( 'v' ).Length - 1;
		
		// Find first x
		float posX = this.transform.position.x + ( Random.value * 4 - 2 ); // Move a little bit left or right on seed
		// Shifts left by half the first row's width so that the row centres on posX: for "vvv,"
		// with x scale 1, the ships land at posX-2, posX and posX+2.
		posX -= ( formation.Split( ',' )[0].Length - 1 ) * this.enemyPrefab.transform.localScale.x;

		// Spawn enemy group just outside top of viewport
		Vector3 posEnemies = this.transform.position;
		posEnemies.x = posX;

		float delaySpread = 0.05f * count;
		int pendingEnemyNr = 0;

		// randomize yRestVariance
		float yRestVariance = Random.value * 0.5f;

		// randomize leftRightCycleOffset
		float leftRightCycleOffset = Random.value * 3f;

		// randomize lifetimes
		float lifeTime = 3f + Random.value * 5f;
		
		bool groupDirection = Random.value < 0.5f;
		bool rightDir = Random.value < 0.5f;
		Color shipColour = new Color( 0.5f + Random.value * 0.5f, 0.5f + Random.value * 0.5f, 0.5f + Random.value * 0.5f );
		// Each group takes a new, higher sorting order, so later groups draw above earlier ones.
		int groupOrderInLayer = this.orderInLayer += 1;

		for( int i = 0; i < formation.Length; ++i )
		{
			if( formation[i] == 'v' )
			{
				// Runs from delaySpread for the first ship down to 0 for the last. With count 1 this
				// divides by zero, so that case is given 0 delay at the call.
				float spawnDelay = delaySpread * ( 1 - ( pendingEnemyNr / ( count - 1 ) ) );
				// groupDirection reverses the stagger: for three ships the delays run 0.15, 0.075
				// and 0 seconds, or 0, 0.075 and 0.15 when reversed.
				if( groupDirection ) spawnDelay = delaySpread - spawnDelay;
				
				this.doSpawnEnemy( posEnemies, ( count <= 1 ? 0 : spawnDelay ), yRestVariance, rightDir, leftRightCycleOffset, lifeTime, 2, shipColour, groupOrderInLayer );
				posEnemies.x += this.enemyPrefab.transform.localScale.x * 2;
				++pendingEnemyNr;
			}
			else if( formation[i] == ',' )
			{
				posEnemies.x = posX;
				// Rows step down by the same two-scale spacing used between ships.
				posEnemies.y -= this.enemyPrefab.transform.localScale.x * 2;
			}
			else
			{
				posEnemies.x += this.enemyPrefab.transform.localScale.x * 2;
			}
		}
	}

	void doSpawnEnemy( Vector3 pos, float delay, float yRestVariance, bool rightDir, float leftRightCycleOffset, float lifeTimeSec, float leftRightCycleSize, Color shipColour, int orderInLayer )
	{
		GameObject enemy = Instantiate( this.enemyPrefab );
		enemy.transform.position = pos;
		enemy.GetComponent<EnemyShipLogic>().seed( lifeTimeSec, delay, yRestVariance, rightDir, leftRightCycleOffset, leftRightCycleSize, shipColour, orderInLayer );
	}
}
