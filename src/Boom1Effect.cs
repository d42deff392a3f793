/*
 * Animates an explosion over timeToLiveSec: the sprite fades out, turns once round and grows from
 * zero scale, and then the effect destroys itself.
 */
using UnityEngine;

public class Boom1Effect: MonoBehaviour
{
	SpriteRenderer sr;
	float lifeTime = 0;
	public float timeToLiveSec = 1;
	Vector3 rot = Vector3.zero;

	// Use this for initialization
	void Start()
	{
		this.sr = GetComponentInChildren<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update()
	{
		this.lifeTime += Time.deltaTime;
		// With timeToLiveSec 1, at 0.5 s the sprite is half transparent, turned 180 degrees and
		// half size.
		float percentLived = this.lifeTime / this.timeToLiveSec;
		if( percentLived > 1 )
		{
			percentLived = 1;
			Destroy( this.gameObject );
		}

		this.sr.color = new Color( 1, 1, 1, 1 - percentLived );
		this.rot.z = 360 * percentLived;
		this.sr.transform.localEulerAngles = this.rot;
		this.sr.transform.localScale = new Vector3( percentLived, percentLived, percentLived );
	}
}
