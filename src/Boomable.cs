/*
 * Swaps an object for an explosion. Boom spawns BoomPrefab at the object's position and ends the
 * effect after BoomDuration, either through its Boom1Effect or by a timed Destroy. It always
 * destroys the object, even when no prefab is set.
 */
using UnityEngine;

public class Boomable: MonoBehaviour
{
	public GameObject BoomPrefab;

	public float BoomDuration = 1;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Boom()
	{
		if( this.BoomPrefab )
		{
			GameObject boom = GameObject.Instantiate( this.BoomPrefab, this.transform.position, Quaternion.identity );
			Boom1Effect boomComponent = boom.GetComponent<Boom1Effect>();
			if( boomComponent != null )
			{
				boomComponent.timeToLiveSec = this.BoomDuration;
			}
			else
			{
				GameObject.Destroy( boom, this.BoomDuration );
			}
		}
		
		Destroy( this.gameObject );
	}
}
