/*
 * Spawns shot prefabs by AmmoType, whose integer value indexes ammoPrefabs, so the array order
 * must follow the enum.
 */
using UnityEngine;

public class AmmoSpawner: MonoBehaviour
{
	public GameObject[] ammoPrefabs;
	Transform leftCannonSpawn;
	Transform rightCannonSpawn;

	// Use this for initialization
	void Start()
	{
		this.leftCannonSpawn = this.transform.Find( "LeftCannonSpawn" );
		this.rightCannonSpawn = this.transform.Find( "RightCannonSpawn" );
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Spawn( AmmoType type )
	{
		// DoubleShot fires one shot from the spawner's own position. Every other type fires a pair
		// from the two cannon children, and nothing spawns if Start did not find both.
		if( type == AmmoType.DoubleShot )
		{
			GameObject.Instantiate( this.ammoPrefabs[(int) type], this.transform.position, Quaternion.identity );
		}
		else if( this.leftCannonSpawn != null && this.rightCannonSpawn != null )
		{
			GameObject.Instantiate( this.ammoPrefabs[(int) type], this.leftCannonSpawn.position, Quaternion.identity );
			GameObject.Instantiate( this.ammoPrefabs[(int) type], this.rightCannonSpawn.position, Quaternion.identity );
		}
	}
}
