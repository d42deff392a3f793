using UnityEngine;

public class SfxMaster: MonoBehaviour
{
	public enum CLIPS { DIE_ENEMYSHIP, GAMEOVER, HEART_TO_LIFE, HEARTPIECE }

	/// <summary>
	/// One clip for each CLIPS value, in the same order.
	/// </summary>
	public AudioClip[] clips;
	static SfxMaster instance;

	void Awake()
	{
		SfxMaster.instance = this;
	}

	public static void playAudio( CLIPS clip )
	{
		SfxMaster.instance.GetComponent<AudioSource>().PlayOneShot( SfxMaster.instance.clips[(int) clip] );
	}
}
